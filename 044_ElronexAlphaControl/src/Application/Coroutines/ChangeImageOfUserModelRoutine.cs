/*
 * Lets the user pick an image file in an open-file dialog and, if it is under 100 KiB, stores its
 * bytes and a rendered image on the given user model. Execute runs synchronously: the dialog, the
 * size check, the read and the conversion all happen before the single completion event is raised.
 * An oversized file leaves the model untouched and sets ImageSizeLimitExceeded without marking the
 * result cancelled. Callers therefore have to check that flag as well as WasCancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Caliburn.Micro;
using Microsoft.Win32;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Properties;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public class ChangeImageOfUserModelRoutine : RoutineBase
    {
        private readonly UserModel _activeUser;
        private readonly NLog.Logger _logger;
        /// <summary>
        /// Set to true only when a chosen file fails the size check, and Execute never clears it.
        /// </summary>
        public bool ImageSizeLimitExceeded { get; protected set; }

        public ChangeImageOfUserModelRoutine(UserModel userModel)
        {
            if (userModel == null)
            {
                throw new ArgumentNullException();
            }

            _logger = NLogManager.GetLogger(GetType());
            _activeUser = userModel;
        }

        public override void Execute(ActionExecutionContext context)
        {
            var args = new ResultCompletionEventArgs();

            // Configure open file dialog box
            var dlg = new OpenFileDialog
                {
                    DefaultExt = "*.png",
                    Filter = Resources.ImageDialogText + "|*.png;*.bmp;*.jpg;*.jpeg",
                    Title = Resources.ImageDialogTitle
                };

            // Show open file dialog box ans check for the OK Button
            var dialogResult = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, so anything other than true counts as
            // cancellation, including a dialog that was simply closed.
            if (dialogResult == true)
            {
                // Open document
                string filename = dlg.FileName;

                try
                {
                    // The limit is given in KiB and compared after integer division (see
                    // FileIsSmallerThan).
                    if (FileIsSmallerThan(filename, 100))
                    {
                        _activeUser.RawImage = ReadFile(filename);
                        // Image is derived from the bytes just stored in RawImage, so the two
                        // describe the same file.
                        _activeUser.Image = _activeUser.RawImage.ToArray().ToImageSource();
                    }
                    else
                    {
                        ImageSizeLimitExceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    _logger.ErrorException("Unable to set new image for usermodel", ex);
                    // A failure in reading or converting is logged and reported as cancelled. If
                    // only the conversion failed, RawImage has already been replaced.
                    args.WasCancelled = true;
                }
            }
            else
            {
                args.WasCancelled = true;
            }

            RaiseCompletedEvent(args);
        }

        private bool FileIsSmallerThan(string path, int sizeInKib)
        {
            var file = new FileInfo(path);
            // Integer division truncates, so with a limit of 100 a file of 102399 bytes gives 99
            // and passes, while one of 102400 bytes gives 100 and is rejected.
            return ((file.Length/1024) < sizeInKib);
        }

        private IEnumerable<byte> ReadFile(string path)
        {
            // Setup Byte Array
            byte[] result = null;

            // When the file does not exist, the method returns null.
            if (File.Exists(path))
            {
                using (var f = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    result = new byte[f.Length];

                    // Read the file 
                    var bytesRead = f.Read(result, 0, (int)f.Length);

                    // Verify all bytes read
                    if (bytesRead != f.Length)
                    {
                        // A short read is only logged. The array is still returned, with its
                        // unread tail left as zeros.
                        _logger.Fatal("Error loading file '{0}'. [Expected length: {1} bytes / Length read: {2} bytes", path,
                                      (int)f.Length, bytesRead);
                    }

                    // Close-out the stream
                    f.Close();
                }
            }

            // Return the data...
            return result;
        }
    }
}
