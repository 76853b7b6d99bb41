/*
 * Preset of the default item animation with a stronger pull and heavier dampening; variation is
 * unchanged.
 */
namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    public class ItemAnimationBusiness : ItemAnimationDefault
    {
        public ItemAnimationBusiness()
        {
            Dampening = 0.5;
            Attraction = 5;
            Variation = 1;
        }
    }
}
