/// <summary>
/// Keeps a private status starting at -1 and an init method with no body.
/// </summary>
public class GuideUtils
{
    public GuideUtils()
    {
    }

    private static int currentStatus = -1;

    public static void init()
    {
    }
}
