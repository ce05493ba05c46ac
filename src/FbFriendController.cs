/*
 * Keeps one friend's profile, starts loading its avatar into avatar_img, and on avatar click
 * passes that profile to CreateUserInfoOther only once SetUserProfile has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class FbFriendController : MonoBehaviour
{
	UserProfile userProfile;
	[SerializeField] GameObject avatar_img;

	public FbFriendController ()
	{
	}

	public void SetUserProfile(UserProfile user_data){
		userProfile = user_data;
		UtilsFunction.Instance.LoadSpriteImageFromUrl (userProfile.avatar, avatar_img);
	}

	public void AvatarOnclick(){
		if (userProfile != null) {
			CreateUserInfoOther.Instance.Init (userProfile);
		}
	}
}
