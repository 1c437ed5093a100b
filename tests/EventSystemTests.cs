/*
 * Checks that EventDispatcher delivers dispatched events on the next frame, to listeners in the
 * order they were added. ENTER_FRAME listeners are handed to Tick and called each frame until
 * removed. Removed listeners and calls already queued for them are dropped, and a throwing
 * listener does not stop the listeners after it. The last test reads a favorites response through
 * Newtonsoft.Json to confirm the field names match the JSON keys. The assembly attribute runs all
 * tests one at a time, since they share static state such as the store and the pools.
 */
using System.Collections.Generic;
using GameSpace;
using Newtonsoft.Json;
using Open.Sina2SDK;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EventSystemTests
{
    public EventSystemTests()
    {
        Host.Start("Empty");
    }

    [Fact]
    public void DispatchedEventReachesListenersInOrderOnTheNextFrame()
    {
        var dispatcher = new EventDispatcher();
        var calls = new List<string>();
        dispatcher.addEventListener(Events.COMPLETE, e => calls.Add("first " + e.type));
        dispatcher.addEventListener(Events.COMPLETE, e => calls.Add("second " + e.type));
        dispatcher.dispatch(new Events { type = Events.COMPLETE });
        Assert.Empty(calls);
        Host.Frames(1);
        Assert.Equal(new[] { "first complete", "second complete" }, calls);
    }

    [Fact]
    public void EnterFrameListenersAreHeldByTickAndCalledEveryFrame()
    {
        var dispatcher = new EventDispatcher();
        int frames = 0;
        Dispatcher.Method onFrame = e => frames++;
        dispatcher.addEventListener(Events.ENTER_FRAME, onFrame);
        // Adding an ENTER_FRAME listener puts the same delegate into Tick.instance, which calls it
        // once per frame, so 3 frames give 3 calls. After removal, or after removeAllEvents, the
        // count stays at 3.
        Assert.True(Tick.instance.contains(Events.ENTER_FRAME, onFrame));
        Host.Frames(3);
        Assert.Equal(3, frames);
        dispatcher.removeEventListener(Events.ENTER_FRAME, onFrame);
        Host.Frames(2);
        Assert.Equal(3, frames);
        dispatcher.addEventListener(Events.ENTER_FRAME, onFrame);
        dispatcher.removeAllEvents();
        Host.Frames(2);
        Assert.Equal(3, frames);
    }

    [Fact]
    public void RemovedListenersAndQueuedCallsAreNotDelivered()
    {
        var dispatcher = new EventDispatcher();
        var calls = new List<string>();
        Dispatcher.Method a = e => calls.Add("a"), b = e => calls.Add("b");
        dispatcher.addEventListener(Events.TIMER, a);
        dispatcher.addEventListener(Events.ERROR, b);
        dispatcher.removeEventListener(Events.TIMER, a);
        dispatcher.dispatch(new Events { type = Events.TIMER });
        dispatcher.dispatch(new Events { type = Events.ERROR });
        // removeNeedDispatchEvent is static and drops the call already queued for ERROR and b, so
        // b never runs even though it was registered when ERROR was dispatched.
        EventDispatcher.removeNeedDispatchEvent(Events.ERROR, b);
        Host.Frames(1);
        Assert.Empty(calls);

        dispatcher.removeAllEvents();
        dispatcher.dispatch(new Events { type = Events.ERROR });
        Host.Frames(1);
        Assert.Empty(calls);
    }

    [Fact]
    public void OneListenersExceptionDoesNotStopTheQueue()
    {
        var dispatcher = new EventDispatcher();
        var calls = new List<string>();
        // The first listener throws, and the second still runs on the same frame.
        dispatcher.addEventListener(Events.COMPLETE, e => throw new System.InvalidOperationException("boom"));
        dispatcher.addEventListener(Events.COMPLETE, e => calls.Add("after"));
        dispatcher.dispatch(new Events { type = Events.COMPLETE });
        Host.Frames(1);
        Assert.Equal(new[] { "after" }, calls);
    }

    [Fact]
    public void FavoritesReadTheResponsesJsonKeys()
    {
        // Only the keys favorites, status, favorited_time and total_number are present.
        // favorited_time is kept as the string received.
        var favorites = JsonConvert.DeserializeObject<Favorites>(
            "{\"favorites\":[{\"status\":{},\"favorited_time\":\"Thu Jun 02 15:16:16 +0800 2011\"}],\"total_number\":16}");
        Assert.Equal(16, favorites.total_number);
        Assert.NotNull(favorites.favorites[0].status);
        Assert.Equal("Thu Jun 02 15:16:16 +0800 2011", favorites.favorites[0].favorited_time);
    }
}
