/*
 * Drives the menus and the shop. Each Show method activates one panel, hides the others and sets
 * Time.timeScale, pausing play except on game over, where the game runs at half speed. Each new
 * day opens the shop, and zero health opens game over. Purchases check GameUI money and then raise
 * static events that the guns, the player and the money counter handle. The character buttons
 * cycle appearance indices and broadcast them through OnSetChar.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour {

  /// <summary>
  /// ShootBullet reads this every frame to block firing while any menu is up.
  /// </summary>
  public bool inMenu = false;
  public bool inGame = false;
  public GameObject gameUI, camera;
  private int day = 0;
  private string gameInfo = string.Empty;
  private string dayInfo = string.Empty;
  public GameObject mainMenu;
  public GameObject controlsMenu;
  public GameObject optionsMenu;
  public GameObject shopMenu;
  public GameObject gameOverMenu;
  public GameObject leftGun, rightGun;

  public int[] ammoAmounts;
  public int[] ammoCosts;

  private Rect boxRect = new Rect(80, 40, Screen.width - 160, Screen.height - 80);

  //character variables
  private int hairColor = 4;
  private int hairStyle = 1;
  private int bodyColor = 0;
  private int armColor = 0;
  /// <summary>
  /// These are the option counts for each trait, and each must be positive because the Prev and
  /// Next methods take a modulo by them.
  /// </summary>
  public int hairColors, hairStyles, bodyColors, armColors;

  public delegate void BuyHealth(int health);
  public static event BuyHealth OnBuyHealth;
  public delegate void BuyAmmo(int slot, int amount);
  public static event BuyAmmo OnBuyAmmo;
  public delegate void SetChar(int hairColor, int hairStyle, int bodyColor, int armsColor);
  public static event SetChar OnSetChar;
  public delegate void Spend(int money);
  public static event Spend OnSpend;
  public delegate void CloseShop();
  public static event CloseShop OnCloseShop;

  void OnEnable() {
    // Each new day from DaylightCycle opens the shop.
    DaylightCycle.OnAddDay += HandleonShowShop;
    PlayerBehaviour.OnUpdateHealth += HandleonUpdateHealth;
  }

  void OnDisable() {
    DaylightCycle.OnAddDay -= HandleonShowShop;
    PlayerBehaviour.OnUpdateHealth -= HandleonUpdateHealth;
  }

  void Start () {
    ShowMainMenu();
  }

  void HandleonShowShop() {
    ShowShop();
  }

  /// <summary>
  /// Any update at or below zero health opens game over.
  /// </summary>
  void HandleonUpdateHealth(int health){
    if(health<=0){
      ShowGameOver();
    }
  }

  public void ShowMainMenu() {
    inMenu = true;
    inGame = false;
    mainMenu.SetActive(true);
    optionsMenu.SetActive(false);
    controlsMenu.SetActive(false);
    shopMenu.SetActive(false);
    gameOverMenu.SetActive(false);
    // A timeScale of 0 freezes FixedUpdate and scaled Invoke timers, so guns and spawners pause as
    // well.
    Time.timeScale = 0;
  }

  public void ShowOptions() {
    inMenu = true;
    inGame = false;
    optionsMenu.SetActive(true);
    mainMenu.SetActive(false);
    controlsMenu.SetActive(false);
    shopMenu.SetActive(false);
    gameOverMenu.SetActive(false);
    Time.timeScale = 0;
  }

  public void ShowControls() {
    inMenu = true;
    inGame = false;
    controlsMenu.SetActive(true);
    mainMenu.SetActive(false);
    optionsMenu.SetActive(false);
    shopMenu.SetActive(false);
    gameOverMenu.SetActive(false);
    Time.timeScale = 0;
  }

  public void ShowShop() {
    // Unlike the other menus, inGame is left unchanged here.
    inMenu = true;
    shopMenu.SetActive(true);
    mainMenu.SetActive(false);
    controlsMenu.SetActive(false);
    optionsMenu.SetActive(false);
    gameOverMenu.SetActive(false);
    Time.timeScale = 0;
    // Type 0 hides the ammo button, since a gun reset to type 0 has unlimited ammo. Other types
    // index ammoAmounts and ammoCosts, so both arrays need an entry for every gun type.
    if(leftGun.GetComponent<ShootBullet>().type==0){
      shopMenu.transform.Find("Left Ammo").gameObject.SetActive(false);
    }else{
      shopMenu.transform.Find("Left Ammo").gameObject.SetActive(true);
      shopMenu.transform.Find("Left Ammo").Find("Text").gameObject.GetComponent<Text>().text = string.Format("+{0} Ammo\n${1}", ammoAmounts[leftGun.GetComponent<ShootBullet>().type], ammoCosts[leftGun.GetComponent<ShootBullet>().type]);
    }
    if(rightGun.GetComponent<ShootBullet>().type==0){
      shopMenu.transform.Find("Right Ammo").gameObject.SetActive(false);
    }else{
      shopMenu.transform.Find("Right Ammo").gameObject.SetActive(true);
      shopMenu.transform.Find("Right Ammo").Find("Text").gameObject.GetComponent<Text>().text =  string.Format("+{0} Ammo\n${1}", ammoAmounts[rightGun.GetComponent<ShootBullet>().type], ammoCosts[rightGun.GetComponent<ShootBullet>().type]);
    }
  }

  public void ShowGameOver() {
    inMenu = true;
    gameOverMenu.SetActive(true);
    mainMenu.SetActive(false);
    controlsMenu.SetActive(false);
    optionsMenu.SetActive(false);
    shopMenu.SetActive(false);
    Time.timeScale = 0.5f;
    // The Text must sit at child index 2 of the game over panel, and a count of exactly 1 uses the
    // singular "day".
    gameOverMenu.transform.GetChild(2).gameObject.GetComponent<Text>().text = "You survived " + gameUI.GetComponent<GameUI>().day + ((gameUI.GetComponent<GameUI>().day==1)?(" day"):(" days")) + " and scored " + gameUI.GetComponent<GameUI>().score + " points";
  }

  public void PrevHairColor() {
    // Adding the count before subtracting keeps the index non-negative: with 5 colors, 0 steps
    // back to 4 instead of -1 % 5 = -1.
    hairColor = (hairColor + hairColors - 1) % hairColors;
    DoSetChar();
  }
  public void NextHairColor() {
    hairColor = (hairColor + 1)  % hairColors;
    DoSetChar();
  }

  public void PrevHairStyle() {
    hairStyle = (hairStyle + hairStyles -1 ) % hairStyles;
    DoSetChar();
  }

  public void NextHairStyle() {
    hairStyle = (hairStyle + 1)  % hairStyles;
    DoSetChar();
  }

  public void PrevBodyColor() {
    bodyColor = (bodyColor + bodyColors -1 ) % bodyColors;
    DoSetChar();
  }

  public void NextBodyColor() {
    bodyColor = (bodyColor + 1)  % bodyColors;
    DoSetChar();
  }

  public void PrevArmColor() {
    armColor = (armColor + armColors -1 ) % armColors;
    DoSetChar();
  }

  public void NextArmColor() {
    armColor = (armColor + 1)  % armColors;
    DoSetChar();
  }

  public void DoSetChar() {
    if(OnSetChar!=null){
      OnSetChar(hairColor, hairStyle, bodyColor, armColor);
    }
  }

  public void OnSetVolume(Slider slider) {
    // AudioListener.volume is global, so this scales all audio in the scene.
    AudioListener.volume = slider.value;
  }

  public void DoBuyHealth(int health) {
      if(gameUI.GetComponent<GameUI>().money>=(health*10) && OnBuyHealth!=null) {
      // Health is sent as negative damage so that TakeDamage raises it. Each point costs 10 money,
      // so 20 health costs 200.
      OnBuyHealth(-health);
      DoSpend(health*10);
    }
  }

  public void DoBuyAmmo(int slot) {
    // Slot 1 buys for the left gun and slot 2 for the right, priced by that gun's current type.
    if(slot==1 && gameUI.GetComponent<GameUI>().money >= ammoCosts[leftGun.GetComponent<ShootBullet>().type]) {
      OnBuyAmmo(slot, ammoAmounts[leftGun.GetComponent<ShootBullet>().type]);
      DoSpend(ammoCosts[leftGun.GetComponent<ShootBullet>().type]);
    }
    if(slot==2 && gameUI.GetComponent<GameUI>().money >= ammoCosts[rightGun.GetComponent<ShootBullet>().type]) {
      OnBuyAmmo(slot, ammoAmounts[rightGun.GetComponent<ShootBullet>().type]);
      DoSpend(ammoCosts[rightGun.GetComponent<ShootBullet>().type]);
    }
  }

  void DoSpend(int money) {
    // Money is sent as a negative amount, the same sign convention OnBuyHealth uses.
    if(OnSpend!=null)
      OnSpend(-money);
  }

  public void Restart() {
    Application.LoadLevel("Zombie Shooter Level 1");
  }

  public void DoCloseShop() {
    // The shop only closes while something listens to OnCloseShop. Closing resumes normal time and
    // re-enables GameUI.
    if(OnCloseShop!=null) {
      inMenu=false;
      inGame=true;
      mainMenu.SetActive(false);
      controlsMenu.SetActive(false);
      optionsMenu.SetActive(false);
      shopMenu.SetActive(false);
      gameOverMenu.SetActive(false);
      Time.timeScale = 1;
      OnCloseShop();
      gameUI.GetComponent<GameUI>().enabled = true;
    }
  }

}
