// Stand-in for the publisher's ad SDK: the rewarded video plays at once and calls back; banners print.
using System;

public enum TAG_ALIGN_TYPE
{
    BOTTOM
}

public static class CcClass
{
    public static void post_show_video(Action callback)
    {
        Console.WriteLine("Ad: rewarded video played");
        callback();
    }

    public static void post_show_banner(TAG_ALIGN_TYPE align)
    {
        Console.WriteLine("Ad: banner shown at " + align);
    }

    public static void post_hind_banner(TAG_ALIGN_TYPE align)
    {
        Console.WriteLine("Ad: banner hidden at " + align);
    }
}
