/*
 * Tracks player hit points starting from 155 and shows them on a slider as a fraction from 0 to 1.
 * Entering an Enemy trigger applies random damage through PlayerGetDamage, which other code can
 * also call. GetCurrentHP exposes the current value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CriWare;

public class HPbarControler : MonoBehaviour
{
    private int maxHp = 155;
    private int currentHp;
    public Slider slider;
    IEnumerator damageCorou;
    public bool isStartedCorou;
    public bool isStopedCorou;

    void Start()
    {
        slider.value = 1;
        currentHp = maxHp;
        Debug.Log("Start currentHp:" + currentHp);
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            // The integer Random.Range excludes its upper bound, so damage is 1 to 99.
            int randomDamage = UnityEngine.Random.Range(1, 100);
            PlayerGetDamage(randomDamage);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("DamageFloor"))
        {
            StopCoroutine(damageCorou);
            Debug.Log("コルーチン終了");
            isStartedCorou = false;
        }
    }

    public void PlayerGetDamage(int damage)
    {
        currentHp -= damage;
        slider.value = (float)currentHp / maxHp;
    }

    // Getter

    public int GetCurrentHP() {
        return currentHp;
    }

}
