/*
 * Announcement popup layer that closes on the Escape key or its close button, removing itself
 * through LayerManager and playing the shared click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupAnnounce : SingletonLayer<PopupAnnounce>
{
    [SerializeField] UnityEngine.UI.Image img_path;
    [SerializeField] UnityEngine.UI.Image img_someThing;

    [SerializeField] UnityEngine.UI.Text txt_content_path;
    [SerializeField] UnityEngine.UI.Text txt_content_somthing;

    public override void Update()
    {
        // Checked every frame while the layer is active.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.Close_OnClick();
        }
    }
    public void Close_OnClick()
    {
        LayerManager.instance.RemoveLayer<PopupAnnounce>();
        OutGameSound.Instance.PlaySoundClickButton();
    }
}
