using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Dealer's hand: a face-down card's points stay hidden from the label until it is flipped.
/// </summary>
public class BlackjackCasinoDeckController : BlackjackDeckController {

    //czy ta odwrcona karta byla wliczona, w punkty graczy (dealera)
    private int flippedCardScore;

    public override void Setup(){
		base.Setup ();
        Reset();
    }

    public override void CleanUp()
    {
        Reset();
        base.CleanUp();
    }

    public override void Reset()
    {
        base.Reset();
        flippedCardScore = 0;
    }

    //casnio dodaje karty
    public void DealCard(CardRandomizer randomizer, bool flipped){
		if(SoundManager.Instance != null)
			SoundManager.Instance.PlayDealCard();

		var card = randomizer.NewCard(this.cards);
		this.cards.Add(card);
		this.createPrefab (card, flipped);
		this.Points = calculatePoints ();
        if (flipped){
            // Points right after the face-down card is added, subtracted from the label so only
            // face-up points show.
            flippedCardScore = this.Points;
        }
		// Under a face-down ace a face-up ace counts 1 in Points; on its own it shows 11.
		var shown = this.Points - flippedCardScore;
		this.scoreLabel.text = ( shown == 1 ? 11 : shown).ToString();
		this.scoreLabel.gameObject.SetActive (true);
	}

    //czy mozna grac w ubezpieczenie
    //chodzi o to czy pierwsza odkryta karta jest asem (nie czy sa tylko 2 nowe karty)
    public bool InsuranceAvailable(){
        // Index 1 is the face-up card, so insurance depends on that card, not on the hand size.
        return this.cards[1].Rank == Card.Ranks.ACE;
    }

    //czy pierwsza karta jest 10-tka
    public bool IsFirstCardTen() {
        return this.cards[0].Rank != Card.Ranks.ACE && cardsScores[this.cards[0].Rank] == 10;
    }


    //odwraca karte
	public IEnumerator FlipCard(int i){
		if(SoundManager.Instance != null)
			SoundManager.Instance.PlayFlipCard();

		// The card is face up now, so its points are no longer taken off the label.
		flippedCardScore = 0;
		this.scoreLabel.text = this.Points.ToString ();
		var animFinished = false;
		var go = this.cardsGrid.GetChildList () [i];
		var button = go.GetComponent<UIButton> ();
		// Lowers the card's draw depth while it turns.
		button.GetComponent<UIWidget>().depth--;
		var tw = button.GetComponents<TweenRotation> ();
		// The face is set when the first half of the turn ends, then mirrored so the second half
		// shows it correctly.
		tw[0].onFinished.Add (new EventDelegate ( () => {
			this.setSprite (button, this.cards [i].ImageName);
			var sprite = button.GetComponent<UISprite>();
			sprite.flip = UIBasicSprite.Flip.Horizontally;
			animFinished = true;
			tw[1].duration = 0.1F;
		}));

		tw [0].ResetToBeginning ();
		tw [0].PlayForward ();

		// Keeps the caller waiting until the face has been set.
		while(!animFinished){
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}

}
