using UnityEngine;

/// <summary>
/// Composes the objects each scene file holds (scene files are not written): one method a scene.
/// </summary>
public static partial class Scenes
{
    public static void Compose(string name)
    {
        switch (name)
        {
            case "BattleScene":
                BattleScene();
                break;
            case "SelectLevel":
                SelectLevel();
                break;
            case "SelectHero":
                SelectHero();
                break;
            case "LuckyWheel":
                LuckyWheel();
                break;
            case "Shop":
                Shop();
                break;
            case "LoadingPage":
                new GameObject("LoadingPage").AddComponent<LoadingPage>();
                break;
            default:
                Debug.Log("scene " + name + " has no composed objects");
                break;
        }
    }
}

/// <summary>
/// Stands in for the scene "LoadingPage", which is outside the slice: it loads the slice's one battle scene.
/// </summary>
public class LoadingPage : MonoBehaviour
{
    void Start()
    {
        SceneTools.LoadLevelAsync(CsConst.EndlessModeLevel);
    }
}
