/// <summary>
/// Registers the prefabs the scripts load through Resources.Load, built as their prefab files would hold them.
/// </summary>
public static partial class Prefabs
{
    public static void Register()
    {
        RegisterEffects();
        DailyPanels();
        CharacterModels();
        FunctionPanels();
        HeroPanels();
    }
}
