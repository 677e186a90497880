using UnityEngine;
using UnityEngine.UI;

public class HealthBarControl : MonoBehaviour
{

    public Slider HPslider;

    int maxHP;
    int currentHP;

    // Start is called before the first frame update
    void Start()
    {
        maxHP = 100;
        currentHP = maxHP;
        // The slider expects a 0–1 fraction, so 70 of 100 shows 0.7.
        HPslider.value = (float)currentHP / maxHP;
    }

    // Update is called once per frame
    void Update()
    {
        // Left click removes 10 and right click adds 10; since every step is 10, the guards keep
        // HP within 0 to 100.
        if (Input.GetMouseButtonDown(0) && currentHP > 0)
        {
            currentHP -= 10;
            HPslider.value = (float)currentHP / maxHP;

        }
        if (Input.GetMouseButtonDown(1) && currentHP < maxHP)
        {
            currentHP += 10;
            HPslider.value = (float)currentHP / maxHP;

        }

     
        
    }
}
