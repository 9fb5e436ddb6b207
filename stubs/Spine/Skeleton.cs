// Stand-in for the Spine runtime's Skeleton: there are no bones; it remembers the flip and the skin.
namespace Spine
{
    public class Skeleton
    {
        public bool FlipX;

        // Stand-in only: the skin last set.
        public string Skin;

        public void SetToSetupPose()
        {
        }

        public void SetSkin(string skinName)
        {
            Skin = skinName;
        }
    }
}
