/*
 * Defines the actions a user can run on the screen saver's current image. Execute runs PreAction,
 * then ActOnImage, and calls RegisterUndo only when ActOnImage returns true. Image actions first
 * back up the image file, and on success they add the action type, image path and backup path to
 * the form's undo stack and write it. Rotate and delete build on this, while the do-nothing and
 * undo actions skip the backup step.
 */
using System.Windows.Forms;

namespace DigitalAlbumScreenSaver
{
  public enum PsState {Empty, Running, ShowPictureMenu, ShowUndoMenu};


  public abstract class PsActionBase
  {
    public abstract PsAction ActionType { get; }

    protected abstract bool ActOnImage(ScreenSaverForm main);

    public void Execute (ScreenSaverForm main)
    {
      PreAction(main);
      // Returning false skips RegisterUndo, so a cancelled or empty action adds no undo entry.
      if (!ActOnImage(main)) return;
      RegisterUndo(main);
    }

    protected virtual void PreAction (ScreenSaverForm main)
    {
    }

    protected virtual void RegisterUndo (ScreenSaverForm main)
    {
    }
  }

  abstract class PsImageAction : PsActionBase
  {
    protected override void PreAction(ScreenSaverForm main)
    {
      main.CurrentImage.PrepareForEdit ();
      // The backup must exist before ActOnImage changes the file, because RegisterUndo stores its
      // name for a later restore.
      main.CurrentImage.CreateBakup();
    }

    protected override void RegisterUndo(ScreenSaverForm main)
    {
      main.UndoStack.Add(ActionType, main.CurrentImage.ImageFile, main.CurrentImage.BackupFileName);
      main.UndoStack.WriteData();
    }
  }

  class PsRotate : PsImageAction
  {
    private PsAction m_direction;

    public PsRotate(PsAction rotateDirection)
    {
      m_direction = rotateDirection;
    }

    protected override bool ActOnImage(ScreenSaverForm main)
    {
      if (m_direction == PsAction.RotateLeft)
        main.CurrentImage.RotateCounterClockwise();
      else
        main.CurrentImage.RotateClockwise();
      return true;
    }

    protected override void RegisterUndo(ScreenSaverForm main)
    {
      if (Properties.Settings.Default.IncludeRotationUndo)
      {
        base.RegisterUndo(main);
      }
      else
      {
        // With rotation undo turned off, no entry will point to the backup made in PreAction, so
        // it is removed here.
        main.CurrentImage.DeleteBackup();
      }
    }

    public override PsAction ActionType
    {
      get { return m_direction; }
    }
  }

  class PsDelete : PsImageAction
  {
    protected override bool ActOnImage(ScreenSaverForm main)
    {
      string message = main.CurrentImage.ImageFile;
      DialogResult result = MessageBox.Show(main.PictureBox, "Delete:" + message, "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
      if (result== DialogResult.OK)
      {
        main.CurrentImage.Delete();
      }
      else
      {
        // On cancel, the backup made in PreAction is discarded, and returning false then stops
        // RegisterUndo.
        main.CurrentImage.DeleteBackup();
      }
      return result == DialogResult.OK;
    }


    public override PsAction ActionType
    {
      get { return PsAction.Delete; }
    }
  }

  class PsDoNothing : PsActionBase
  {

    public override PsAction ActionType
    {
      get { return PsAction.DoNothing; }
    }

    protected override bool ActOnImage(ScreenSaverForm main)
    {
      // This always returns false, so Execute stops after the empty PreAction.
      return false;
    }
  }

  class PsUndoAction : PsActionBase
  {
    public override PsAction ActionType
    {
      get { return PsAction.ExecuteUndo;  }
    }

    protected override bool ActOnImage(ScreenSaverForm main)
    {
      bool ok = !main.UndoStack.Empty ;
      if (!ok)
        return  false;

      main.UndoStack.UndoCurrentItem ();

      ok = !main.UndoStack.Empty ;
      if (!ok)
      {
        // Once the last entry has been undone, the form leaves undo mode.
        main.ExitUndoMode ();
      }
      return  true;  // Undo worked - so return true;
    }
  }
}
