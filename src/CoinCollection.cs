/*
 * When a Player-tagged object hits the coin, it spawns an effect and hides the coin. It adds the
 * gamemanager's scoreConstant to totalScore. It spawns a dollar text that rises 3 units and fades
 * out over one second.
 */
using UnityEngine;

public class CoinCollection : MonoBehaviour
{
    public GameObject dollarTxt;
    public GameObject moneyEffect;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Instantiate(moneyEffect, transform.position, Quaternion.Euler(-90, 0, 0));
            transform.parent = null;
            // The coin is hidden at once but destroyed after one second. The text clone is a
            // separate object, so its tween still plays.
            gameObject.SetActive(false);
            GetComponent<Collider>().enabled = false;
            GetComponent<Rigidbody>().Sleep();
            FindObjectOfType<gamemanager>().totalScore += FindObjectOfType<gamemanager>().scoreConstant;
            GameObject cloneDollarTxt = Instantiate(dollarTxt, transform.position, Quaternion.Euler(0, -90, 0));
            
            iTween.MoveTo(cloneDollarTxt, iTween.Hash("y", cloneDollarTxt.transform.position.y + 3f, "time", 1, "easeType", iTween.EaseType.linear));
            iTween.FadeTo(cloneDollarTxt, iTween.Hash("alpha", 0f, "time", 1, "easeType", iTween.EaseType.linear));
            Destroy(gameObject, 1f);
        }
    }
}
