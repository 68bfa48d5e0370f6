/*
 * Declares what is asked of a display tool: edit mode and a label, DoNext and DoLeft moves, timer
 * ticks, building edit actions, and handling the current image's picture box and duration.
 */
using System.Windows.Forms;

namespace DigitalAlbumScreenSaver
{
    interface PsTools
    {
        bool EditMode { 
            get;
        }

        string CurrentLabel { 
            get; 
        }

        void DoNext();

        void DoLeft();

        PsActionBase CreateEditAction(PsAction editAction);

        void DoTimerTick();

        void DisposeCurrentImage();

        void SetCurrentImage(PictureBox ctl);

        int CurrentImageDuration();
    }
}
