/*
 * Fills a name input field from the stored player name. If no name is stored, it asks FBManager
 * for a user name when logged in, or shows a localized placeholder when not. Start and OnEnable
 * make the same choice, and Start also adds a language-change listener and an end-edit handler.
 * playerNameDataKeeper caches the stored name; the listener and LockInput check against it, and
 * LockInput updates it when it saves an edit.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditTextPlayerNameController : MonoBehaviour
{
    [SerializeField]
    InputField nameInputField;

    [SerializeField]
    Image avatarImg;

    string playerNameDataKeeper;

    void Start()
    {
        playerNameDataKeeper = GameData.Instance.dataKeeper.GetPlayerFbName();

        if (FBManager.Instance.isLoggedIn)
        {
            // Both tests are true exactly when the stored name is non-empty.
            if (!playerNameDataKeeper.Equals(string.Empty) || playerNameDataKeeper != string.Empty)
            {
                nameInputField.text = playerNameDataKeeper;
            }
            else
            {
                // The field gets the name only when GetUserName calls back.
                SetUserName();
            }
        }
        else
        {
            if (!playerNameDataKeeper.Equals(string.Empty) || playerNameDataKeeper != string.Empty)
            {
                nameInputField.text = playerNameDataKeeper;
            }
            else
            {
                nameInputField.text = UILocalization.Instance.GetLocalizedValue("lb_username");
            }
        }

        // Only the placeholder is refreshed, and only when no name is cached and the user is not
        // logged in, so typed or fetched names keep their text.
        EventDispatcher.Instance.RegisterListener(EventID.CHANGE_LANG, (System.Object obj) => {
            if (playerNameDataKeeper.Equals(string.Empty))
            {
                if (!FBManager.Instance.isLoggedIn)
                {
                    nameInputField.text = UILocalization.Instance.GetLocalizedValue("lb_username");
                }
            }
        });

        // Start runs once per component, so this listener is added once; adding it in OnEnable
        // would stack one per enable.
        nameInputField.onEndEdit.AddListener(delegate (string a) { LockInput(nameInputField); });
    }

    private void OnEnable()
    {
        // Reads storage again on every enable, so a name saved since the last enable is shown;
        // Unity runs the first OnEnable before Start.
        playerNameDataKeeper = GameData.Instance.dataKeeper.GetPlayerFbName();

        if (FBManager.Instance.isLoggedIn)
        {
            if (!playerNameDataKeeper.Equals(string.Empty) || playerNameDataKeeper != string.Empty)
            {
                nameInputField.text = playerNameDataKeeper;
            }
            else
            {
                SetUserName();
            }
        }
        else
        {
            if (!playerNameDataKeeper.Equals(string.Empty) || playerNameDataKeeper != string.Empty)
            {
                nameInputField.text = playerNameDataKeeper;
            }
            else
            {
                nameInputField.text = UILocalization.Instance.GetLocalizedValue("lb_username");
            }
        }
    }

    private void LockInput(InputField input)
    {
        // A non-empty entry such as "abc" is saved and cached, while an empty entry is undone.
        if (input.text.Length > 0)
        {
            GameData.Instance.dataKeeper.SetPlayerFbName(input.text);
            playerNameDataKeeper = input.text;
            Debug.Log("Text has been entered");
        }
        else if (input.text.Length == 0)
        {
            // This restores the name read at the last Start or OnEnable, or the one saved above
            // since then.
            nameInputField.text = playerNameDataKeeper;
        }
    }

    /// <summary>
    /// load user name from Fb when login success or any time
    /// </summary>
    private void SetUserName()
    {
        // The callback writes the name to both the field and storage, so later Start or OnEnable
        // calls find a stored name and skip this request.
        FBManager.Instance.GetUserName((string userName) =>
        {
            nameInputField.text = userName;
            GameData.Instance.dataKeeper.SetPlayerFbName(userName);
        }, false);
    }
}
