// Stand-in for Managed DirectX's Microsoft.DirectX.AudioVideoPlayback.Audio (Windows only, served by no
// registry): it plays nothing and only keeps the volume it is given.
using System;

namespace Microsoft.DirectX.AudioVideoPlayback
{
    public class Audio : IDisposable
    {
        /// <summary>Volume in hundredths of a decibel, from -10000 (silent) to 0 (full).</summary>
        public int Volume { get; set; }

        public void Dispose()
        {
        }
    }
}
