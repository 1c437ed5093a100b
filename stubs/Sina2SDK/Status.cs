// Stand-in for the Weibo SDK's status (post) type, which Favorites carries; nothing reads its content.
namespace Open.Sina2SDK
{
    public class Status
    {
    }
}
