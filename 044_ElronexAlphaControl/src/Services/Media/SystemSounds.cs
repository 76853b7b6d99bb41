/*
 * Plays the Windows Question system sound through System.Media.
 */
namespace Elronex.AlphaControl.Services.Media
{
    public class SystemSounds : ISystemSounds
    {
        public void PlayQuestion()
        {
            System.Media.SystemSounds.Question.Play();
        }
    }
}
