/*
 * Shows one blackjack hand: the cards in a list, one button per card in cardsGrid, and the total
 * in Points and scoreLabel. Setup creates the list, Reset empties it along with the grid and
 * label, and CleanUp drops it, so Setup must run before Reset or DealCard.
 * BlackjackCasinoDeckController adds face-down cards on top of this.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public abstract class BlackjackDeckController: MonoBehaviour {

	#region fields
	public UIGrid cardsGrid;
	public UILabel scoreLabel;
	public GameObject cardPrefab;
	protected List<Card> cards;
#endregion

	/// <summary>
	/// There is no ACE entry, because calculatePoints scores aces itself; looking up an ace here
	/// throws KeyNotFoundException.
	/// </summary>
	protected static Dictionary<Card.Ranks, int> cardsScores = new Dictionary<Card.Ranks, int>(){
		{ Card.Ranks.TWO, 2 },
		{ Card.Ranks.THREE, 3 },
		{ Card.Ranks.FOUR, 4 },
		{ Card.Ranks.FIVE, 5 },
		{ Card.Ranks.SIX, 6 },
		{ Card.Ranks.SEVEN, 7 },
		{ Card.Ranks.EIGHT, 8 },
		{ Card.Ranks.NINE, 9 },
		{ Card.Ranks.TEN, 10 },
		{ Card.Ranks.JACK, 10 },
		{ Card.Ranks.QUEEN, 10 },
		{ Card.Ranks.KING, 10 }
	};


	public int Points { get; protected set; }

	public virtual void Setup(){
		this.cards = new List<Card> ();
	}

	public virtual void CleanUp(){
		this.cards = null;
	}
	
	public virtual void Reset(){
		this.cards.Clear();
		this.Points = 0;
		this.scoreLabel.text = "0";
		this.scoreLabel.gameObject.SetActive (false);
		this.cardsGrid.GetChildList().Clear();
		var toClear = new List<GameObject> ();
		foreach (Transform item in this.cardsGrid.transform) {
			toClear.Add (item.gameObject);
		}
		toClear.ForEach (delegate(GameObject obj) {
			Destroy (obj);
		});
	}
	
	public virtual void DealCard(CardRandomizer randomizer){
		if(SoundManager.Instance != null)
			SoundManager.Instance.PlayDealCard();

		var card = randomizer.NewCard(this.cards);
		// A null card leaves the hand, Points and label unchanged; only the deal sound has played.
		if (card == null) {
			return;
		}
		this.cards.Add(card);
		this.createPrefab (card, false);
		this.Points = calculatePoints ();
		this.scoreLabel.gameObject.SetActive (true);
		this.scoreLabel.text = Points.ToString();
	}
	
	//tworzy prefabrykat karty
	protected virtual void createPrefab(Card card, bool flipped){
		var go = NGUITools.AddChild(cardsGrid.gameObject, this.cardPrefab);
		var widget = go.GetComponent<UIWidget> ();
		var height = this.GetComponent <UIPanel>().height;
		// Height comes from the grid's cell height, and width from the sprite's aspect ratio; both
		// are cut to whole pixels.
		height = cardsGrid.cellHeight;
		var width = widget.aspectRatio * height;
		widget.height = (int)height;
		widget.width = (int)width;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		var button = go.GetComponent<UIButton> ();
		string spriteName = card.ImageName;
		if(flipped){
			spriteName = "tyl";
		}
		this.setSprite (button, spriteName);
		this.cardsGrid.Reposition ();
		this.cardsGrid.repositionNow = true;
	}
	
	//ustawia grafike karty
	protected virtual void setSprite(UIButton button, string spriteName){
		// The size is read before the sprite names change and written back after, so the card
		// keeps the size createPrefab gave it.
		var widget = button.GetComponent<UIWidget> ();
		var height = widget.height;
		var width = widget.width;
		button.normalSprite = spriteName;
		button.hoverSprite = spriteName;
		button.pressedSprite = spriteName;
		widget.height = height;
		widget.width = width;
	}
	
	//liczy pkt
	protected virtual int calculatePoints(){
		var result = this.cards.Where (card => card.Rank != Card.Ranks.ACE).Sum (card => cardsScores [card.Rank]);
		var aces = from card in this.cards
			where card.Rank == Card.Ranks.ACE
				select card;
		foreach (var item in aces) {
			// Each ace counts 1; one of them then counts 11 where that keeps the hand at 21 or
			// under, e.g. 9+A+A gives 9+11+1 = 21 and 10+A+A gives 10+1+1 = 12.
			result += 1;
		}
		// Adding 10 turns one ace into 11 while the total stays at 21 or under: A+K is 11, so it
		// becomes 21; A+9+5 is 15, so the ace stays 1.
		if (aces.Any () && result <= 11) {
			result += 10;
		}
		return result;
	}
}
