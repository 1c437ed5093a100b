/*
 * Checks the pooled popup and effect players and the loading animation by running frames and
 * reading positions, scales, alpha and activity at chosen points. Number popups live under
 * GameData.HpPanel and text popups under GameData.ui3DAnchorGO. The constructor creates those
 * parents and the main camera in an empty scene, and it clears GameData.camera. Finished players
 * must leave their static playerList, and a later player must get the same pooled GameObject back,
 * reset.
 */
using System.Linq;
using GameSpace;
using UnityEngine;
using Xft;
using Xunit;

public class EffectTests
{
    public EffectTests()
    {
        Host.Start("Empty");
        Host.Frames(1);
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // Kept null here. Only the text popup test assigns a camera, a rotated one used to check
        // facing.
        GameData.camera = null;
        GameData.HpPanel = new GameObject("HpPanel").AddComponent<UIPanel>();
        GameData.ui3DAnchorGO = new GameObject("UI3DAnchor");
    }

    /// <summary>
    /// Renders a number popup's six character slots T0 to T5 as their sprite names, with _ for a
    /// slot that is not active.
    /// </summary>
    static string Slots(GameObject number)
    {
        return string.Join(",", Enumerable.Range(0, 6).Select(i => GameObjectUtil.findChild(number, "T" + i))
            .Select(t => t.activeSelf ? t.GetComponent<UISprite>().spriteName : "_"));
    }

    [Fact]
    public void NumberPopupCentresItsCharactersPopsRisesFadesAndGoesBackToThePool()
    {
        var player = new UINumberEffectPlayer();
        // The constructor already places the popup object under HpPanel, so child 0 can be read
        // before play.
        GameObject go = GameData.HpPanel.transform.GetChild(0).gameObject;
        player.play("-1x2", Vector3.zero, 100, null, false);
        // The text -1x2 fills three slots, T1 to T3, with -, 1 and 2. A world position of zero
        // maps to local (512, -384).
        Assert.Equal("_,-,1,2,_,_", Slots(go));
        Assert.Equal(new Vector3(512, -384, 0), go.transform.localPosition);
        // Traced timeline: after 4 frames the scale is above 1.4, and after 10 it is back to one.
        // After 16 frames the popup is partway up and partly faded. After 25 it has risen exactly
        // the 100 passed to play (from -384 to -284), sits at alpha 0.2, is inactive and is out of
        // playerList.
        Host.Frames(4);
        Assert.True(go.transform.localScale.x > 1.4f);
        Host.Frames(6);
        Assert.Equal(Vector3.one, go.transform.localScale);
        Host.Frames(6);
        float y = go.transform.localPosition.y, alpha = go.GetComponent<UIPanel>().alpha;
        Assert.InRange(y, -383f, -285f);
        Assert.InRange(alpha, 0.21f, 0.99f);
        Host.Frames(9);
        Assert.False(go.activeSelf);
        Assert.Equal(new Vector3(512, -284, 0), go.transform.localPosition);
        Assert.Equal(0.2f, go.GetComponent<UIPanel>().alpha, 3);
        Assert.DoesNotContain(player, UINumberEffectPlayer.playerList);

        // A new player takes the same object back and activates it. Seven characters fill only the
        // first three slots.
        new UINumberEffectPlayer().play("一二三四五六七", Vector3.zero, 1, null, false);
        Assert.True(go.activeSelf);
        Assert.Equal("一,二,三,_,_,_", Slots(go));
    }

    [Fact]
    public void NumberPopupsAreFreedByTheirTimerByAnEmptyTextAndByRemoveAll()
    {
        var idle = new UINumberEffectPlayer();
        // A player that never plays frees itself on a timer: it is still listed after 118 frames
        // and gone after 121.
        Host.Frames(118);
        Assert.Contains(idle, UINumberEffectPlayer.playerList);
        Host.Frames(3);
        Assert.DoesNotContain(idle, UINumberEffectPlayer.playerList);

        var empty = new UINumberEffectPlayer();
        // Text made only of spaces frees the player at once instead of showing anything.
        empty.play("  ", Vector3.zero, 1, null, false);
        Assert.DoesNotContain(empty, UINumberEffectPlayer.playerList);

        new UINumberEffectPlayer().play("5", Vector3.zero, 1, null, false);
        new UINumberEffectPlayer();
        // RemoveAll drops both the playing and the idle player and deactivates every child of
        // HpPanel.
        UINumberEffectPlayer.RemoveAll();
        Assert.Empty(UINumberEffectPlayer.playerList);
        Assert.All(GameData.HpPanel.transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
    }

    [Fact]
    public void TextPopupRisesByItsHeightWhileFadingFacesTheCameraAndFreesItself()
    {
        GameObject camera = new GameObject("Camera3D");
        // The camera is pitched 30 degrees, so matching its forward vector shows the popup faces
        // this camera rather than the world axes.
        camera.transform.rotation = Quaternion.Euler(new Vector3(30, 0, 0));
        GameData.camera = camera.AddComponent<Camera>();
        var player = new UITextEffectPlayer();
        GameObject go = GameData.ui3DAnchorGO.transform.GetChild(0).gameObject;
        // The label text is trimmed. With height 2, after 9 frames the popup is between 0.5 and
        // 1.99 high and partly faded. After 19 frames it is inactive at almost 2, and it has left
        // playerList.
        player.play(" Miss ", new Vector3(1, 0, 0), 2, null, false);
        Assert.Equal("Miss", go.GetComponentInChildren<UILabel>().text);
        Host.Frames(9);
        Assert.InRange(go.transform.position.y, 0.5f, 1.99f);
        Assert.InRange(go.GetComponent<UIPanel>().alpha, 0.21f, 0.99f);
        Assert.Equal(camera.transform.forward, go.transform.forward);
        Host.Frames(10);
        Assert.False(go.activeSelf);
        Assert.InRange(go.transform.position.y, 1.99f, 2f);
        Assert.DoesNotContain(player, UITextEffectPlayer.playerList);

        // The next player reuses the object, already active with alpha back at 1. With the last
        // argument true, it starts at (0.5, 0, 0) instead of the given (1, 0, 0).
        var front = new UITextEffectPlayer();
        Assert.True(go.activeSelf);
        Assert.Equal(1f, go.GetComponent<UIPanel>().alpha);
        front.play("Crit", new Vector3(1, 0, 0), 2, null, true);
        Assert.Equal(new Vector3(0.5f, 0, 0), go.transform.position);
    }

    [Fact]
    public void EffectAimsFollowsItsBondOnlyWhenMovingAndStopsClosesAndFrees()
    {
        Transform bond = new GameObject("Gun").transform, target = new GameObject("Enemy").transform;
        target.position = new Vector3(3, 0, 4);
        var effect = new EffectPlayer(Prefabs.HitEffect);
        var xffect = effect.go.GetComponent<XffectComponent>();
        effect.bondTransform = bond;
        effect.targetTransform = target;
        // With the gun at the origin and the enemy at (3, 0, 4), the direction is the unit vector
        // (3, 0, 4) / 5 = (0.6, 0, 0.8). It is set as soon as both transforms are assigned, before
        // play.
        Assert.Equal(new Vector3(0.6f, 0, 0.8f), xffect.directionAxis);
        effect.play();
        Assert.True(xffect.emitting);
        // While isMoveEffect is false, moving the bond leaves the effect at zero.
        bond.position = new Vector3(3, 0, 0);
        Host.Frames(2);
        Assert.Equal(Vector3.zero, effect.go.transform.position);

        // With isMoveEffect set and play called again, the effect follows the bond every frame.
        // From (3, 0, 1) the target (3, 0, 4) lies straight along z, so the direction becomes (0,
        // 0, 1).
        effect.isMoveEffect = true;
        effect.play();
        bond.position = new Vector3(3, 0, 1);
        Host.Frames(1);
        Assert.Equal(bond.position, effect.go.transform.position);
        Assert.Equal(Vector3.forward, xffect.directionAxis);

        // stop ends emitting and following but leaves isPlay true. Only close makes isPlay false.
        effect.stop();
        bond.position = Vector3.zero;
        Host.Frames(1);
        Assert.True(effect.isPlay());
        Assert.False(xffect.emitting);
        Assert.Equal(new Vector3(3, 0, 1), effect.go.transform.position);
        effect.close();
        Assert.False(effect.isPlay());
        // After free, the next player for the same prefab gets the same GameObject back. Playing
        // it with the bond at zero puts it at zero and points it at (0.6, 0, 0.8) again.
        effect.free();
        var reused = new EffectPlayer(Prefabs.HitEffect);
        Assert.Same(effect.go, reused.go);
        reused.bondTransform = bond;
        reused.targetTransform = target;
        reused.play();
        Assert.Equal(Vector3.zero, reused.go.transform.position);
        Assert.Equal(new Vector3(0.6f, 0, 0.8f), xffect.directionAxis);
    }

    [Fact]
    public void LoadingShowsItsTextAndTurnsItsSpritesOppositeWaysTheSmallOneTwiceAsFast()
    {
        var loading = (GameObject)Object.Instantiate(Resources.Load("FunctionPanel/Loading"));
        var animation = loading.GetComponent<LoadingAnimation>();
        Host.Frames(30);
        Assert.Equal("加载中...", GameObjectUtil.findChild(loading, "LabLoading").GetComponent<UILabel>().text);
        // After 30 frames the big sprite's x axis points at +45 degrees and the small one's at -90
        // degrees. They turn in opposite directions, and the small one turns twice as far.
        Assert.Equal(new Vector3(1, 1, 0).normalized, animation.bigTu.transform.rotation * Vector3.right);
        Assert.Equal(new Vector3(0, -1, 0), animation.samllTu.transform.rotation * Vector3.right);

        Object.Destroy(loading);
        // Destroy takes effect at the end of a frame, so one frame is run before the second
        // instance is created.
        Host.Frames(1);
        loading = (GameObject)Object.Instantiate(Resources.Load("FunctionPanel/Loading"));
        // Setting isPay after instantiation switches the label to the other text within one frame.
        loading.GetComponent<LoadingAnimation>().isPay = true;
        Host.Frames(1);
        Assert.Equal("请稍候...", GameObjectUtil.findChild(loading, "LabLoading").GetComponent<UILabel>().text);
    }
}
