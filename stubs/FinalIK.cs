// Stand-in for the game's IK library (RootMotion.FinalIK): Equip_Ruby_0.cs imports HitReaction's static members
// and uses none, so the class is empty.
namespace RootMotion.FinalIK
{
    public class HitReaction
    {
    }
}
