/*
 * Holds one shop entry's icon and three labels, each set through a one-line setter; setIcon swaps
 * the sprite by assigning its name.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {

    public UISprite icon;
    public UILabel DescriptionLabel;
    public UILabel BonusLabel;
    public UILabel PriceLabel;

    public void setIcon(string val)
    {
        icon.spriteName = val;
    }

    public void setDescriptionLabel(string val)
    {
        DescriptionLabel.text = val;
    }

    public void setBonusLabel(string val)
    {
        BonusLabel.text = val;
    }

    public void setPriceLabel(string val)
    {
        PriceLabel.text = val;
    }
}
