/*
 * When an object with the same tag as this cell leaves its 2D trigger, a copy of that object is
 * placed under ItemParent at this cell's local position. The leaving object is then retagged with
 * tagname.
 */
using UnityEngine;

public class CellScript : MonoBehaviour
{
    public GameObject ItemParent;
    public string tagname;

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (gameObject.tag == collision.gameObject.tag)
        {
            GameObject itemSlot = Instantiate(collision.gameObject);
            itemSlot.transform.SetParent(ItemParent.transform,false);
            itemSlot.transform.localPosition = transform.localPosition;
            collision.gameObject.tag = tagname;
        }
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
