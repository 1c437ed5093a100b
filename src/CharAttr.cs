/// <summary>
/// A hero attribute that innates raise. Values 1 to 6 follow the order of the AttrPanel texts 0 to 5.
/// </summary>
public enum CharAttr
{
    Hp = 1,
    Attack,
    Defence,
    MoveSpeed,
    CritRate,
    Dodge
}
