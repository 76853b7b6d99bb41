/*
 * Declares item animation hooks: Setup and Animate take ItemData, while BeginFrame and EndFrame
 * take none.
 */
namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    public interface IItemAnimation
    {
        void Setup(ItemData itemData);

        void BeginFrame();

        bool Animate(ItemData itemData);

        void EndFrame();
    }
}
