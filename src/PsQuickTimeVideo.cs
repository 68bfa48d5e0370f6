namespace DigitalAlbumScreenSaver
{
    /// <summary>
    /// A QuickTime (.mov) video, played like PsVideo. The scan collects no .mov files.
    /// </summary>
    class PsQuickTimeVideo : PsVideo
    {
        public PsQuickTimeVideo(string name, PsImageCollection collection)
            : base(name, collection)
        {
        }
    }
}
