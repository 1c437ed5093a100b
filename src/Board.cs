/// <summary>
/// The shop's info boards, handed back through OnInfoBoardYes / OnInfoBoardBack.
/// </summary>
public enum Board
{
    NO_GOLD, NEED_DIAMOND, NEED_DIAMOND_TO_BUY_GOLD, INNATE_REQDIAMOND, ITEM_RECOMMENDCHEESS, SWITCH_CHARACTER,
    PURCHASE_PACK, QUICKLEVEL, ITEM_FULL_TISHI
}
