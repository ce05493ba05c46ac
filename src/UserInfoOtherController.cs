/*
 * Fills a read-only board showing another player's profile from a UserProfile. It sets text labels
 * for campaign and endless progress, lights pip rows for six training tracks, builds one card per
 * owned ship with a level label and evolution stars, and loads an avatar by URL or falls back to a
 * default sprite. SetUserProfile does all of this in one pass; training pips are only ever
 * switched on, never off. The board closes through the CreateUserInfoOther instance, from either
 * Escape or CloseBoard.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfoOtherController : MonoBehaviour
{
    [SerializeField]
    private Transform listShips;

    [SerializeField]
    private Transform trainingGunUpgrade;

    [SerializeField]
    private Transform trainingOverload;

    [SerializeField]
    private Transform trainingShield;

    [SerializeField]
    private Transform trainingMissile;

    [SerializeField]
    private Transform trainingWealth;

    [SerializeField]
    private Transform trainingDrone;

    [SerializeField]
    private Text lb_campaign_stars;

    [SerializeField]
    private Text lb_campaign_max_level;

    [SerializeField]
    private Text lb_endless_highest_wave;

    [SerializeField]
    private Text lb_user_name;

    [SerializeField]
    private Text lb_campaign_hard_level;

    [SerializeField]
    private Image avatarIcon;

    [SerializeField]
    private Image imgAvatarDefault;

    private UserProfile userProfile;

    /// <summary>
    /// Escape is polled every frame while this component is enabled and takes the same close path
    /// as CloseBoard.
    /// </summary>
    void Update(){
        if (Input.GetKeyDown(KeyCode.Escape)) {
            CloseBoard();
        }
    }

    public void SetUserProfile(UserProfile userData) {
        lb_user_name.text = userData.name;
        this.userProfile = userData;
        // Numbers become label text by concatenating them onto an empty string.
        lb_campaign_stars.text = string.Empty + userProfile.stars;
        lb_campaign_max_level.text = string.Empty + userProfile.level;
        lb_endless_highest_wave.text = string.Empty +  userProfile.endless;
        lb_campaign_hard_level.text = string.Empty + userProfile.level_hard;

        if (userProfile.lv_gun_upgrade>0){
            // Pips sit under child 1 of each training transform and are lit from the back: with
            // index = 2 - i, level 2 turns on children 2 then 1. The childCount check caps i, and
            // a level of zero or below skips the loop.
            for (int i=0;i<userProfile.lv_gun_upgrade;i++){
                if (i < trainingGunUpgrade.GetChild(1).childCount){
                    int  index = 2- i;
                    trainingGunUpgrade.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }

            }
        }

        // Overload, shield, missile, wealth and drone repeat the gun-upgrade pattern on their own
        // transforms.
        if (userProfile.lv_overload>0){
            for (int i=0;i<userProfile.lv_overload;i++){
                if (i < trainingOverload.GetChild(1).childCount){
                    int  index = 2- i;
                    trainingOverload.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }

            }
        }

        if (userProfile.lv_shield>0){
            for (int i=0;i<userProfile.lv_shield;i++){
                if (i < trainingShield.GetChild(1).childCount){
                    int  index = 2- i;
                    trainingShield.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }

            }
        }

        if (userProfile.lv_missile>0){
            for (int i=0;i<userProfile.lv_missile;i++){
                if (i < trainingMissile.GetChild(1).childCount){
                    int  index = 2- i;
                    trainingMissile.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }

            }
        }

        if (userProfile.lv_wealth>0){
            for (int i=0;i<userProfile.lv_wealth;i++){
                if (i < trainingWealth.GetChild(1).childCount){
                    int  index = 2- i;
                    trainingWealth.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }

            }
        }

        if (userProfile.lv_drone>0){
            for (int i=0;i<userProfile.lv_drone;i++){
                if (i < trainingDrone.GetChild(1).childCount){
                    int  index = 2- i;
                    trainingDrone.GetChild(1).GetChild(index).gameObject.SetActive(true);
                }

            }
        }
        // show ships
        if (userProfile.ships!=null ){
            // Each entry in ships is a child index into listShips. list_ship_level and
            // list_ship_evolve are matched to ships by position, so entry i in each describes
            // ships[i].
            for (int i = 0; i < userProfile.ships.Count; i++) {
                int ship_index = userProfile.ships[i];
                listShips.GetChild(ship_index).GetChild(0).gameObject.SetActive(true);

                int evo =  0;
                int level = 1;
                // If the level list is missing or too short, level stays 1 but the level label
                // (child 0 of the card) is hidden.
                if (userProfile.list_ship_level!=null && userProfile.list_ship_level.Count > i ){
                    level = userProfile.list_ship_level[i];
                    listShips.GetChild(ship_index).GetChild(0).GetChild(0).gameObject.SetActive(true);
                }else {
                    listShips.GetChild(ship_index).GetChild(0).GetChild(0).gameObject.SetActive(false);
                }

                // A missing evolve entry leaves evo at 0 and hides the star row (child 1 of the
                // card).
                if (userProfile.list_ship_evolve!=null && userProfile.list_ship_evolve.Count > i ){
                    evo = userProfile.list_ship_evolve[i];
                    listShips.GetChild(ship_index).GetChild(0).GetChild(1).gameObject.SetActive(true);
                }else {
                    listShips.GetChild(ship_index).GetChild(0).GetChild(1).gameObject.SetActive(false);
                }

                // The card sprite is chosen by both ship index and evolution stage. Child 1 of the
                // ship slot is then hidden.
                listShips.GetChild(ship_index).GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetUpgradeConfig().GetSpriteEvoleShip(ship_index, evo);
                listShips.GetChild(ship_index).GetChild(1).gameObject.SetActive(false);
                listShips.GetChild(ship_index).GetChild(0).GetChild(0).GetComponent<Text>().text = "Lv " + level;
                //show level star
                int maxEvolve = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(ship_index).max_evolve;
                // Stars are reset before being redrawn: every slot is hidden and unfilled first.
                // Then maxEvolve + 1 slots are shown and evo + 1 are filled. For example,
                // maxEvolve 2 and evo 1 shows three stars with the first two filled.
                for (int s = 0; s < listShips.GetChild(ship_index).GetChild(0).GetChild(1).childCount; s++) {
                    listShips.GetChild(ship_index).GetChild(0).GetChild(1).GetChild(s).gameObject.SetActive(false);
                    listShips.GetChild(ship_index).GetChild(0).GetChild(1).GetChild(s).GetChild(0).gameObject.SetActive(false);
                }

                for (int s = 0; s <= maxEvolve; s++) {
                    listShips.GetChild(ship_index).GetChild(0).GetChild(1).GetChild(s).gameObject.SetActive(true);
                }

                for (int s = 0; s <= evo; s++) {
                    listShips.GetChild(ship_index).GetChild(0).GetChild(1).GetChild(s).GetChild(0).gameObject.SetActive(true);
                }
            }
        }

        // An avatar string of three characters or fewer is treated as absent, and the default
        // sprite is copied from imgAvatarDefault.
        if (!string.IsNullOrEmpty(userProfile.avatar) && userProfile.avatar.Length > 3) {
            CreateInstance<UtilsFunction>.Instance.LoadSpriteImageFromUrl(userProfile.avatar, avatarIcon.gameObject);
        }else{
            Debug.Log("Set Avatar default");
            avatarIcon.sprite = imgAvatarDefault.sprite;
        }
    }

    public void CloseBoard(){
        // Closing is delegated to the CreateUserInfoOther instance rather than done here.
        CreateInstance<CreateUserInfoOther>.Instance.CloseBoard();
    }
}
