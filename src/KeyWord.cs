/// <summary>
/// Values that outlive a scene load: the revivals left in a jump run, whether Again asked for a run at
/// once, and the ad-button flag that TimeManager hands on. Created on first access.
/// </summary>
public class KeyWord
{
    static KeyWord keyWord;

    public static KeyWord instance
    {
        get
        {
            if (keyWord == null)
            {
                keyWord = new KeyWord();
            }
            return keyWord;
        }
    }

    public int RevivalNumber;
    public bool jumpAgain;
    public string isShowOrNot;
}
