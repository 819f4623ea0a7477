using UnityEngine;

/// <summary>
/// Sits on each "OnlineUser(Clone)" that GetOnlineUser shows: the other player's camp and user id,
/// read by ChooseScene when the avatar walks into that player.
/// </summary>
public class OnlineUserMove : MonoBehaviour
{
	public int camp;
	public int uId;
}
