// Stand-in for the Spine runtime's Skeleton: there are no bones; it remembers the flip.
namespace Spine
{
    public class Skeleton
    {
        public bool FlipX;

        public void SetToSetupPose()
        {
        }

        public void SetSkin(string skinName)
        {
        }
    }
}
