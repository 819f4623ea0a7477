// AffairsForce.cs imports this namespace; nothing of it is used.
namespace Message
{
}
