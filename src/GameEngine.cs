/*
 * Tracks the spirits balance of a clicker game, which grows from clicks and from two timed income
 * loops and is spent on items held by the DreamCatcher. Start finds the UI and buttons by tag,
 * hides the buttons and starts both loops. Each frame, Update shows the balance and shows each buy
 * button only while the balance covers that item's current price. Each buy method spends through
 * buy and then asks the DreamCatcher to reveal its next object; those purchase counters raise
 * click and timed income. Plume and crystal prices double after each purchase, while the third
 * item's price stays fixed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameEngine : MonoBehaviour
{
    public Text spiritSavedText;
    public GameObject button1;
    public GameObject button2;
    public GameObject button3;
    public Text instructions;

    //when you click on DC
    public int clickerModifier = 1;

    //total spirit saved counter
    public long spiritsSaved = 90;

    //DreamCacther
    public DreamCatcher dc;

    //these are the costs for an itme
    int plume1price = 10;
    int crystal1price = 100;

    //groupePlumes1price
    public int groupePlumes1price = 3000;

    private void Start()
    {
        button1 = GameObject.FindGameObjectWithTag("button1");
        button2 = GameObject.FindGameObjectWithTag("button2");
        button3 = GameObject.FindGameObjectWithTag("button3");

        spiritSavedText = GameObject.FindGameObjectWithTag("spiritSavedText").GetComponent<Text>();
        instructions = GameObject.FindGameObjectWithTag("instructions").GetComponent<Text>();

        button1.active = false;
        button2.active = false;
        button3.active = false;

        dc = GameObject.FindGameObjectWithTag("dreamCatcher").GetComponent<DreamCatcher>(); 

        //get the plum1 every 0.1 seconds
        StartCoroutine(plumeGet(0.1f));
        StartCoroutine(crystalGet(5.0f));
    }

    IEnumerator plumeGet(float waitTime)
    {
        while (true)
        {
            // suspend execution for waitTime seconds
            yield return new WaitForSeconds(waitTime);

            // This runs every 0.1 s and adds one spirit per plume bought, so three plumes give
            // about 30 spirits a second.
            spiritsSaved += (dc.plumeBleuRealIndex * 1);
            print("plumeGet() " + spiritsSaved);
        }
    }

    IEnumerator crystalGet(float waitTime)
    {
        while (true)
        {
            // suspend execution for waitTime seconds
            yield return new WaitForSeconds(waitTime);

            // This runs every 5 s and adds ten spirits per crystal, so two crystals add 20 on each
            // tick.
            spiritsSaved += (dc.crystalRealIndex * 10);
            print("crystalGet() " + spiritsSaved);
        }
    }

    void initButton(){
        button1 = GameObject.FindGameObjectWithTag("button1");
        button2 = GameObject.FindGameObjectWithTag("button2");
        button3 = GameObject.FindGameObjectWithTag("button3");
    }

    void Update()
    {
        // The buttons are looked up again only when button1 is missing, and tag lookups find only
        // active objects.
        if (button1 == null)
        {
            initButton();
        }
        
        spiritSavedText.text = spiritsSaved.ToString();

        if (spiritsSaved >= plume1price)
        {
            button1.active = true;
        }
        else
        {
            button1.active = false;
        }

        if (spiritsSaved >= crystal1price)
        {
            button2.active = true;
        }
        else
        {
            button2.active = false;
        }

        //groupePlumesReal1 button activation
        if (spiritsSaved >= groupePlumes1price)
        {
            button3.active = true;
        }
        else
        {
            button3.active = false;
        }
    }

    public bool canBuy(int price)
    {
        // A balance equal to the price is enough, and buying then leaves zero.
        return spiritsSaved >= price;
    }

    public bool buy(int price)
    {

        if (canBuy(price))
        {
            print("buy");
            spiritsSaved -= price;


            return true;
        }

        print("No enough spirits");
        return false;
    }

    //updates for the clicker modifier
    public void buyPlume1(){
        
        if(buy(plume1price)){

            // After the reveal the plume price doubles: 10, then 20, then 40.
            dc.activatePlumeBleuReal();
            //update new price
            plume1price = plume1price * 2;
        }
    }

    public void buyCrystal(){

        if(buy(crystal1price)){

            dc.activateCrystalReal();
            // Crystal price: 100, then 200, then 400.
            crystal1price = crystal1price * 2;
        }
    }

    //buy the sacred item
    public void buyGroupePlumesReal(){
        
        // The price never changes, so this item can be bought again, and each purchase reveals the
        // next groupe object.
        if(buy(groupePlumes1price)){
            dc.activateGroupePlumesReal();   
            instructions.text = "Vous avez trouvez l'item sacré !";
        }
    }

    public void updateClickerModifier(){
       
    }

    //called when clicked on DreamCatcher
    public void gotClicked(){
        // With 2 plumes and 1 crystal bought, one click adds 1 + 2 + 3 = 6.
        spiritsSaved += 1 + (dc.plumeBleuRealIndex * 1) + (dc.crystalRealIndex * 3);
    }
}
