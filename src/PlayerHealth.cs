using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public Image Fill;
    private GameObject Player;
    [SerializeField]
    private DamageManager dm;
    private Slider slider;
    public int MaxHealth = 100;
    public Color MaxHealthColor = Color.green;
    public Color MinHealthColor = Color.red;
    // Start is called before the first frame update
    void Start()
    {
        slider = GetComponent<Slider>();
        slider.wholeNumbers = true;
        slider.minValue = 0;
        slider.maxValue = MaxHealth;
        slider.value = MaxHealth;
        // An object tagged Player must exist when Start runs.
        Player = GameObject.FindGameObjectWithTag("Player");
        Debug.Log(Player.name);
        dm = Player.GetComponent<DamageManager>();

    }
    private void OnEnable()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(dm != null)
        {
            slider.value = dm.HP;
            // A float cast avoids integer division; HP 50 of MaxHealth 100 gives 0.5, halfway
            // between the two colors.
            Fill.color = Color.Lerp(MinHealthColor, MaxHealthColor, (float)dm.HP / MaxHealth);
        }

    }
}
