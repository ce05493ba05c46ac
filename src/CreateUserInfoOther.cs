/*
 * Builds the other-user info board from a Resources prefab under the scene's UICanvas, passes it a
 * profile and fades it in. CloseBoard fades the board out, and IsActive reports whether a board
 * instance is still held.
 */
using UnityEngine;

public class CreateUserInfoOther : CreateInstance<CreateUserInfoOther>
{
    public void Init(UserProfile userProfile)
    {
        // The previous board is destroyed first, so at most one instance exists.
        if (m_GameObject != null)
            MonoBehaviour.Destroy(m_GameObject);

        Transform canvas = GameObject.Find("UICanvas").transform;
        m_GameObject = MonoBehaviour.Instantiate(Resources.Load("UI/UserInfoOther/UserInfoOther")) as GameObject;
        m_Transf = m_GameObject.transform;
        m_Transf.SetParent(canvas, false);

        m_GameObject.GetComponent<UserInfoOtherController>().SetUserProfile(userProfile);

        m_GameObject.GetComponent<UIFaderPopup>().FadeIn();
    }

    public void CloseBoard()
    {
        if (m_GameObject != null)
        {
            m_GameObject.GetComponent<UIFaderPopup>().FadeOut(true);
        }
    }
    public bool IsActive()
    {
        // Unity's null check also treats a destroyed board as absent.
        if (m_GameObject == null)
            return false;
        else
            return true;
    }
}
