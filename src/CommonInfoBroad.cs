using UnityEngine;

/// <summary>
/// The shop's message board over every other screen: the caller draws the message, and Yes (or Back,
/// when it has a label) hides the board and sends OnInfoBoardYes / OnInfoBoardBack with the board to the
/// object's scripts. It starts disabled.
/// </summary>
public class CommonInfoBroad : MonoBehaviour
{
    public delegate void ShowInfoFunc();

    public GUISkin boardSkin;
    public Texture2D boardBg;

    private Board board;
    private ShowInfoFunc showInfo;
    private string yesLabel, backLabel;

    /// <summary>
    /// Shows the board, replacing one already open; a null backLabel leaves only Yes.
    /// </summary>
    public void ShowInfoBroad(Board board, ShowInfoFunc showInfo, string yesLabel, string backLabel)
    {
        this.board = board;
        this.showInfo = showInfo;
        this.yesLabel = yesLabel;
        this.backLabel = backLabel;
        enabled = true;
    }

    void OnGUI()
    {
        // Above the purchase panel (-10), which a board may cover.
        GUI.depth = -20;
        GUI.skin = boardSkin;
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "btnMask");
        GUI.DrawTexture(CsGUI.CRect(215, 215, 590, 320, UIRelative.AllRelative), boardBg);
        showInfo();
        if (backLabel == null)
        {
            if (GUI.Button(CsGUI.CRect(435, 455, 150, 65, UIRelative.AllRelative), yesLabel, "btnYes"))
                Answer("OnInfoBoardYes");
        }
        else
        {
            if (GUI.Button(CsGUI.CRect(320, 455, 150, 65, UIRelative.AllRelative), yesLabel, "btnYes"))
                Answer("OnInfoBoardYes");
            if (GUI.Button(CsGUI.CRect(555, 455, 150, 65, UIRelative.AllRelative), backLabel, "btnBack"))
                Answer("OnInfoBoardBack");
        }
        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "Label");
    }

    /// <summary>
    /// Hides first, so that the handler may open the next board.
    /// </summary>
    void Answer(string message)
    {
        enabled = false;
        gameObject.SendMessage(message, board);
    }
}
