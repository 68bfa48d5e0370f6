// Stand-in for Managed DirectX's Microsoft.DirectX.AudioVideoPlayback.Video, which is Windows only and
// served by no registry. It is a video renderer stand-in: it plays nothing, but reads the .avi header
// (the RIFF "avih" chunk) for Size and Duration, and throws for a file that it cannot read.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.DirectX.AudioVideoPlayback
{
    public class Video : IDisposable
    {
        private Size m_size;
        private double m_duration;
        private Audio m_audio = new Audio();

        public Video(string fileName)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
            {
                if (ReadTag(reader) != "RIFF" || reader.ReadInt32() < 0 || ReadTag(reader) != "AVI ")
                    throw new InvalidDataException("Not an AVI video file: " + fileName);
                // Walks the chunks, stepping into each LIST, until the main AVI header.
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string tag = ReadTag(reader);
                    int length = reader.ReadInt32();
                    if (tag == "LIST")
                    {
                        ReadTag(reader);
                    }
                    else if (tag == "avih" && length >= 40)
                    {
                        int microSecondsPerFrame = reader.ReadInt32();
                        reader.ReadBytes(12);
                        int totalFrames = reader.ReadInt32();
                        reader.ReadBytes(12);
                        m_size = new Size(reader.ReadInt32(), reader.ReadInt32());
                        m_duration = (double)microSecondsPerFrame * totalFrames / 1000000.0;
                        return;
                    }
                    else
                    {
                        reader.BaseStream.Seek((uint)length + (length & 1), SeekOrigin.Current);
                    }
                }
                throw new InvalidDataException("No AVI header found in: " + fileName);
            }
        }

        private static string ReadTag(BinaryReader reader)
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(4));
        }

        public Size Size
        {
            get { return m_size; }
        }

        /// <summary>Length of the video in seconds.</summary>
        public double Duration
        {
            get { return m_duration; }
        }

        public Audio Audio
        {
            get { return m_audio; }
        }

        public Control Owner { get; set; }

        public void Play()
        {
        }

        public void Dispose()
        {
        }
    }
}
