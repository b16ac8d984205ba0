/*
 * Fills a progress slider from 0 toward 100 at speed units per second and shows the whole-number
 * percentage. It starts again from zero on each enable. Past 100 the label shows DONE!!. With
 * speed 50, the fill takes two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingSlider : MonoBehaviour
{
    public Transform TextIndicator;
    Slider slider;
    [SerializeField]
    float currentAmount = 0f;
    [SerializeField]
    float speed = 0f;
    // Start is called before the first frame update
    void Start()
    {
        slider = GetComponent<Slider>();
    }
    private void OnEnable()
    {
        currentAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentAmount<100)
        {
            currentAmount += speed * Time.deltaTime;
            // The cast truncates, so 99.7 shows as 99%.
            TextIndicator.GetComponent<Text>().text = ((int)currentAmount).ToString()+"%";
        }
        else
        TextIndicator.GetComponent<Text>().text = "DONE!!";


        slider.value = currentAmount;
        
    }
}
