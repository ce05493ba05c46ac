/*
 * General message popup with a title, localized content and up to three buttons. Each SetAction
 * method reveals its button and stores the action, and each SetText method localizes the label in
 * that button's first child. A tap removes the layer and then runs the stored action, while Escape
 * only deactivates the GameObject, bypassing LayerManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopupNotEnought : SingletonLayer<PopupNotEnought>
{
    [SerializeField]
    Text txt_title;
    [SerializeField]
    Text txt_content;
    [SerializeField]
    Button btnLeft;
    [SerializeField]
    Button btnRight;
    [SerializeField]Button btnCenter;
    
    UnityAction actCenterBtn;
    UnityAction actLeftBtn;
    UnityAction actRightBtn;

    public override void Update()
    {
        base.Update();   
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameObject.SetActive(false);
        }
    }

    public void SetTextHeader(string txt_header)
    {
     	// Unlike the content and the button labels, the header is shown as given, without
     	// localization.
     	txt_title.text = txt_header;
    }
    public void SetTextContent(string textContent)
    {
     	// The argument is treated as a localization key and replaced by its value before display.
     	textContent = UILocalization.Instance.GetLocalizedValue(textContent, txt_content);
       	txt_content.text = textContent;
    }
    public void SetActionCenterButton(UnityAction act)
    {
        btnCenter.gameObject.SetActive(true);
	    actCenterBtn=act;
    }

    public void SetTextCenterButton(string text)
    {
        text = UILocalization.Instance.GetLocalizedValue(text, btnCenter.transform.GetChild(0).GetComponent<Text>());
        btnCenter.transform.GetChild(0).GetComponent<Text>().text = text;
    }

    public void SetActionLeftButton(UnityAction act)
    {
        btnLeft.gameObject.SetActive(true);
        actLeftBtn=act;
    }

    public void SetTextLeftButton(string text)
    {
        text = UILocalization.Instance.GetLocalizedValue(text, btnLeft.transform.GetChild(0).GetComponent<Text>());
        btnLeft.transform.GetChild(0).GetComponent<Text>().text = text;
    }

    public void SetActionRightButton(UnityAction act)
    {
        btnRight.gameObject.SetActive(true);
        actRightBtn = act;
    }

    public void SetTextRightButton(string text)
    {
        text = UILocalization.Instance.GetLocalizedValue(text, btnRight.transform.GetChild(0).GetComponent<Text>());
        btnRight.transform.GetChild(0).GetComponent<Text>().text = text;
    }

    public void Switch_Center_OnClick()
    {
        // With no action set, the tap does nothing and the popup stays open; the left and right
        // buttons behave the same way.
        if (actCenterBtn != null)
        {
            // The layer is removed first, so the action runs after this popup is gone.
            LayerManager.instance.RemoveLayer<PopupNotEnought>();

            actCenterBtn();
        }
    }

    public void Switch_Left_OnClick()
    {
        if (actLeftBtn != null)
        {
            LayerManager.instance.RemoveLayer<PopupNotEnought>();

            actLeftBtn();
        }
    }

    public void Switch_Right_OnClick()
    {
        if (actRightBtn != null)
        {
            LayerManager.instance.RemoveLayer<PopupNotEnought>();

            actRightBtn();
        }
    }
}
