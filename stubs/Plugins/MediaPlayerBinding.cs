// Stand-in for MediaPlayerBinding of the Prime31 MediaPlayer (iPod music) plug-in: there is no
// music library here, so nothing plays; the picker is printed.
using UnityEngine;

public class MediaPlayerBinding
{
    public static bool isPlaying()
    {
        return false;
    }

    public static bool isiPodMusicPlaying()
    {
        return false;
    }

    public static void showMediaPicker()
    {
        Debug.Log("MediaPlayerBinding.showMediaPicker: no music library, nothing picked");
    }
}
