/*
 * Video layouts, cast from the numeric VideoMode setting in PsVideo.
 */
namespace DigitalAlbumScreenSaver
{
    public enum VideoMode
    {
        CropToFit = 1,
        StrechToFit = 2,
        KeepAspectRatio = 3
    }
}
