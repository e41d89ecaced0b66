/// <summary>
/// Build flag: ad calls run only in a release build, which this is not unless set.
/// </summary>
public class read_date
{
    public static bool dev_release = false;
}
