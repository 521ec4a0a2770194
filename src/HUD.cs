/*
 * Shows player health and hit feedback on screen. HurtPlayer subtracts from GameManager's
 * playerHealth, scales the health bar and shows a blood overlay whose opacity depends on the
 * remaining health; half a second later the overlay fades out. RefillHealth restores full health.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public Image healthBar;
    public Image bloodSplatter;
    public static HUD _instance;
    public Sprite bulletShoot;
    public Sprite granadeShoot;
    public Sprite gunDisplay;
    public Sprite launcherDisplay;
    public Image shootButton;
    public Image weaponDisplay;
    public Image gunChangeButton;
    public Image zoomBtn;

    public GameObject cursor1;
    public GameObject cursor2;
    public GameObject cursor3;

    public Text bulletsText;

    /// <summary>
    /// Fades the overlay to transparent almost at once, so it starts hidden.
    /// </summary>
    void Awake()
    {
        bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0, 0.01f, false);

    }

	void Start()
    {
      
        _instance = this;

    }

    /// <summary>
    /// Health 60 hit for 15 becomes 45: the bar fills to 0.45 and the overlay goes to 0.3. Health
    /// at or below 0 opens the video popup and also falls into the else branch at 0.5.
    /// </summary>
    public void HurtPlayer(float hurtValue)
    {
        GameManager._instance.playerHealth = GameManager._instance.playerHealth - hurtValue;
        // Health is on a 0 to 100 scale, mapped to a 0 to 1 fill.
        healthBar.fillAmount = GameManager._instance.playerHealth / 100;
        if(GameManager._instance.playerHealth <= 0f)
        {
			WatchvideoPop.Instance.ShowPopup();
        }
		if(GameManager._instance.playerHealth >= 50 && GameManager._instance.playerHealth <= 100)
		{
			bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.1f, 0.1f, false);
		}
		else if(GameManager._instance.playerHealth < 50 && GameManager._instance.playerHealth >= 20)
		{
			bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.3f, 0.1f, false);

		}
		else
		{
			bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.5f, 0.1f, false);
		}
        // Every hit queues its own fade-out, so rapid hits queue several.
        Invoke("DisableBlood", 0.5f);
    }

    void DisableBlood()
    {
        bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.3f, false);
    }

    public void RefillHealth()
    {
        GameManager._instance.playerHealth = 100;
        healthBar.fillAmount = GameManager._instance.playerHealth / 100;
    }
}
