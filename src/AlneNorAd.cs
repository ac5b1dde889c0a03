/// <summary>
/// The game's ad service: the Android forwarding of AdBase, with the page names and the banner
/// anchor that the scripts pass to it.
/// </summary>
public class AlneNorAd : AdBase
{
    public const string PAGE_MAIN = "main";
    public const string PAGE_LEVEL = "level";
    public const string PAGE_PAUSE = "pause";
    public const string PAGE_SUCCESS = "success";

    public const int BOTTOM = 1;
}
