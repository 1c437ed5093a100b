/*
 * Plain data holders: Favorites carries a list of Favorite entries and a count, and each Favorite
 * pairs a Status with its time string.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Open.Sina2SDK
{
	public class Favorites
	{
		public Favorites ()
		{
		}

		public IList<Favorite> favorites {
			get;
			set;
		}

		/// <summary>
		/// Set separately from favorites, so it need not equal the list's count.
		/// </summary>
		public int total_number {
			get;
			set;
		}
	}

	public class Favorite
	{
		public Favorite ()
		{
		}

		public Status status {
			get;
			set;
		}

		public string favorited_time {
			get;
			set;
		}
	}
}
