/*
 * Declares a callback type that takes no arguments and returns nothing, for album-folder change
 * notifications.
 */
namespace DigitalAlbumScreenSaver
{
    public delegate void AlbumFolderChangedHandler();
}
