/*
 * Shows three face-down bonus buttons that hide the amounts 250, 600 and 1000 in a random order.
 * Picking one credits that amount to the player, reveals it and lets the window close. Start
 * shuffles the amounts and wires each button to its slot once, while OnEnable restores the
 * unpicked look every time the window is shown. A pick runs setDisabled, setWin and setCloseActive
 * in that order, and the close button destroys the whole object.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DailyBonus : MonoBehaviour
{
    private Dictionary<int, List<string>> spriteMap = new Dictionary<int, List<string>>();
    private string normalSprite = "Button X";

    public UIButton button1;
    public UIButton button2;
    public UIButton button3;
    public UIButton closeButton;

    public void CloseButtonClick()
    {
        GameObject.Destroy(this.gameObject);
    }

    void Start()
    {
        RandomGenerator gen = new RandomGenerator();
        int[] bonus = new int[] { 250, 600, 1000 };
        spriteMap[250] = new List<string> { "Button A", "Button B" };
        spriteMap[600] = new List<string> { "Button A", "Button B" };
        spriteMap[1000] = new List<string> { "Button A", "Button B" };
        // OrderBy takes one random key per amount and sorts by it, so the three amounts land on
        // the buttons in a random order.
        bonus = bonus.OrderBy(x => gen.GetInt()).ToArray();
        button1.onClick.Add(new EventDelegate(() => { setDisabled(1, bonus[0]); setWin(bonus[0]); setCloseActive(); }));
        button2.onClick.Add(new EventDelegate(() => { setDisabled(2, bonus[1]); setWin(bonus[1]); setCloseActive(); }));
        button3.onClick.Add(new EventDelegate(() => { setDisabled(3, bonus[2]); setWin(bonus[2]); setCloseActive(); }));
    }

    private void OnEnable()
    {
        closeButton.gameObject.SetActive(false);
        button1.enabled = true;
        button2.enabled = true;
        button3.enabled = true;
        // The first button's size is read before the sprite names change and written back to all
        // three afterward.
        int width = button1.GetComponent<UIWidget>().width;
        int height = button1.GetComponent<UIWidget>().height;
        button1.normalSprite = normalSprite;
        button1.hoverSprite = normalSprite;
        button1.pressedSprite = normalSprite;
        button1.GetComponent<UIWidget>().width = width;
        button1.GetComponent<UIWidget>().height = height;
        button2.normalSprite = normalSprite;
        button2.hoverSprite = normalSprite;
        button2.pressedSprite = normalSprite;
        button2.GetComponent<UIWidget>().width = width;
        button2.GetComponent<UIWidget>().height = height;
        button3.normalSprite = normalSprite;
        button3.hoverSprite = normalSprite;
        button3.pressedSprite = normalSprite;
        button3.GetComponent<UIWidget>().width = width;
        button3.GetComponent<UIWidget>().height = height;
    }

    private void setWin(int win)
    {
        Gracz.Instance.Balance += win;
        Gracz.Instance.AddPoints(win);
        // The commit passes an empty callback, so nothing here waits for or reacts to its result.
        ConnectionManager.Instance.CommitBonus3(delegate () { });
    }

    private void setCloseActive()
    {
        closeButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Switches off all three button components, then gives the picked button the first sprite
    /// listed for its amount and the other two the second; any button number other than 2 or 3 is
    /// handled as button 1.
    /// </summary>
    private void setDisabled(int button, int bonus)
    {
        button1.enabled = false;
        button2.enabled = false;
        button3.enabled = false;
        int width = button1.GetComponent<UIWidget>().width;
        int height = button1.GetComponent<UIWidget>().height;
        switch (button)
        {
            case 1:
            default:
                button1.normalSprite = spriteMap[bonus][0];
                button2.normalSprite = spriteMap[bonus][1];
                button3.normalSprite = spriteMap[bonus][1];
                break;
            case 2:
                button2.normalSprite = spriteMap[bonus][0];
                button1.normalSprite = spriteMap[bonus][1];
                button3.normalSprite = spriteMap[bonus][1];
                break;
            case 3:
                button3.normalSprite = spriteMap[bonus][0];
                button1.normalSprite = spriteMap[bonus][1];
                button2.normalSprite = spriteMap[bonus][1];
                break;
        }
        button1.GetComponent<UIWidget>().width = width;
        button1.GetComponent<UIWidget>().height = height;
        button2.GetComponent<UIWidget>().width = width;
        button2.GetComponent<UIWidget>().height = height;
        button3.GetComponent<UIWidget>().width = width;
        button3.GetComponent<UIWidget>().height = height;
    }
}
