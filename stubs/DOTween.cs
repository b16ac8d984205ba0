// Stand-in for the DOTween package: DeadZone only imports its namespace; nothing of it is called.
namespace DG.Tweening
{
}
