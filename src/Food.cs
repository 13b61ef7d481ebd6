/*
 * Food item that is eaten once it comes within 0.1 units of the "mouse_pos" object in x and y. It
 * then tells FoodManager, removes itself from the food list and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Food : MonoBehaviour
{
    private float distance;
    private GameObject mousePosObj;
    private float speed = 0.1f;

    private bool isStartDestroy;
    // Use this for initialization
    void Start()
    {
        mousePosObj = GameObject.Find("mouse_pos");
        distance = 0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartDestroy)
        {
            return;
        }
        if (Vector2.Distance(transform.position, mousePosObj.transform.position) < distance)
        {
            FindObjectOfType<FoodManager>().EatFood();

            FindObjectOfType<FoodManager>().MinusCurrentFood(gameObject);
            StartCoroutine(DelayDestroy());
        }
    }

    IEnumerator DelayDestroy()
    {
        // The flag is set before the one-frame wait, so Update cannot report the same food twice.
        isStartDestroy = true;
        yield return new WaitForSeconds(0f);
        Destroy(gameObject);
    }
}
