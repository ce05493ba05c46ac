/*
 * Builds the gift code popup from a Resources prefab, wires its buttons, and sends an entered code
 * to the server after two local checks. A trimmed code is refused if it is already in the local
 * claimed list or if the day's send count has reached the limit. Otherwise the count goes up
 * before sending, so rejected codes still use up a send. The server reply picks a toast message,
 * or, on success, records the code, closes this popup and opens the received popup with the
 * reward.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the gift code popup under "UICanvas": child 0 the code's input, child 1 the OK button that
/// sends it to the server, child 2 the close button. Codes already claimed are refused here, and
/// at most maxSendPerDay codes are sent a day.
/// </summary>
public class CreateGiftCode : CreateInstance<CreateGiftCode>
{
    const int maxSendPerDay = 5;

    public void Init()
    {
        // Any popup already open is destroyed first, so repeated Init calls leave only one.
        if (m_GameObject != null)
        {
            Object.Destroy(m_GameObject);
        }
        Transform canvas = GameObject.Find("UICanvas").transform;
        m_GameObject = Object.Instantiate(Resources.Load("UI/GiftCode/popup_giftcode")) as GameObject;
        m_Transf = m_GameObject.transform;
        m_Transf.SetParent(canvas, false);
        InputField input = m_Transf.GetChild(0).GetComponent<InputField>();
        // The input text is read and trimmed when OK is clicked, not when the popup opens.
        m_Transf.GetChild(1).GetComponent<Button>().onClick.AddListener(() => UseCode(input.text.Trim()));
        m_Transf.GetChild(2).GetComponent<Button>().onClick.AddListener(Close);
        m_GameObject.GetComponent<UIFaderPopup>().FadeIn();
    }

    public void Close()
    {
        if (m_GameObject != null)
        {
            m_GameObject.GetComponent<UIFaderPopup>().FadeOut(true);
        }
    }

    void UseCode(string code)
    {
        DataKeeper dataKeeper = GameData.Instance.dataKeeper;
        if (dataKeeper.GetListGiftCodeClaimed().Contains(code))
        {
            CreateToastMessage.Instance.ShowMessage("This gift code has already been used");
            return;
        }
        if (dataKeeper.GetCountSendGiftCode() >= maxSendPerDay)
        {
            CreateToastMessage.Instance.ShowMessage("Too many gift codes today, try again tomorrow");
            return;
        }
        // Counted before the request, so a send that cannot reach the server still counts toward
        // the daily limit.
        dataKeeper.CountSendGiftCode();
        BMain.Instance.Send<UseGiftcodeResponse>("giftcode", new CheckGiftcodeRequest { code = code, id = BMain.MyId }, response =>
        {
            // A null response is treated as a failed connection.
            if (response == null)
            {
                CreateToastMessage.Instance.ShowMessage("Can't connect to server");
            }
            else if (response.status == (int)STT_CODE.OK)
            {
                dataKeeper.AddListGiftCodeClaimed(code);
                Close();
                CreateInstance<CreatePopupReceivedGiftCode>.Instance.Init(response.data.reward);
            }
            else if (response.status == (int)STT_CODE.GIFTCODE_USED)
            {
                CreateToastMessage.Instance.ShowMessage("This gift code has already been used");
            }
            else if (response.status == (int)STT_CODE.GIFTCODE_UNAVAILABLE)
            {
                CreateToastMessage.Instance.ShowMessage("This gift code is no longer available");
            }
            else
            {
                CreateToastMessage.Instance.ShowMessage("Invalid gift code");
            }
        });
    }
}
