using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds at most one leaderboard popup under "UICanvas": child 0 lists the global entries, child 1
/// those of the player's country, child 2 is the row template (0 rank, 1 name, 2 stars texts, and
/// the Button whose tap the FbFriendController turns into the pilot's profile); rows are named by rank.
/// </summary>
public class CreateLeaderboard : CreateInstance<CreateLeaderboard>
{
    public void Init()
    {
        if (m_GameObject != null)
        {
            Object.Destroy(m_GameObject);
        }
        Transform canvas = GameObject.Find("UICanvas").transform;
        m_GameObject = Object.Instantiate(Resources.Load("UI/Leaderboard/popup_leaderboard")) as GameObject;
        m_Transf = m_GameObject.transform;
        m_Transf.SetParent(canvas, false);
        m_Transf.GetChild(2).gameObject.SetActive(false);
        m_GameObject.GetComponent<UIFaderPopup>().FadeIn();
        // Asked for by the leaderboard button: the lists are fetched again before they show.
        if (Static.canRequestLeaderBoard)
        {
            Static.canRequestLeaderBoard = false;
            BMain.Instance.RequestLeaderboard(ShowLists);
        }
        else
        {
            ShowLists();
        }
    }

    void ShowLists()
    {
        if (m_GameObject == null)
        {
            return;
        }
        ShowList(m_Transf.GetChild(0), LeaderboardStatic.__LIST_LEADERBOARD_GLOBAL__);
        ShowList(m_Transf.GetChild(1), LeaderboardStatic.__LIST_LEADERBOARD_COUNTRY__);
    }

    void ShowList(Transform list, List<UserProfile> profiles)
    {
        for (int i = 0; i < profiles.Count; i++)
        {
            GameObject row = Object.Instantiate(m_Transf.GetChild(2).gameObject, list, false);
            row.SetActive(true);
            row.name = "" + (i + 1);
            row.transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString();
            row.transform.GetChild(1).GetComponent<Text>().text = profiles[i].name;
            row.transform.GetChild(2).GetComponent<Text>().text = profiles[i].stars;
            row.GetComponent<FbFriendController>().SetUserProfile(profiles[i]);
            row.GetComponent<Button>().onClick.AddListener(row.GetComponent<FbFriendController>().AvatarOnclick);
        }
    }

    public bool IsActive()
    {
        return m_GameObject != null;
    }

    public void CloseBoard()
    {
        if (m_GameObject != null)
        {
            m_GameObject.GetComponent<UIFaderPopup>().FadeOut(true);
        }
    }
}
