/*
 * Defines the card value type the decks use and a generator that draws cards not already in a
 * given list. Card compares by suit and rank, so List.Contains in CardRandomizer finds an equal
 * card even when it is a different object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Card
{
    public enum Ranks
    {
        TWO,
        THREE,
        FOUR,
        FIVE,
        SIX,
        SEVEN,
        EIGHT,
        NINE,
        TEN,
        JACK,
        QUEEN,
        KING,
        ACE
    }

    public enum Suits
    {
        HEART,
        CLUB,
        DIAMOND,
        SPADE
    }

    public Card(Suits suit, Ranks rank)
    {
        Suit = suit;
        Rank = rank;
    }

    public Suits Suit { get; private set; }
    public Ranks Rank { get; private set; }

    public string ImageName
    {
        get
        {
            // Lower-cased suit name followed by the lower-cased rank name: HEART with ACE gives
            // heartace.
            return Suit.ToString().ToLower() + Rank.ToString().ToLower();
        }
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Requires an exact type match, so an instance of a derived type is never equal to a Card.
        if (obj.GetType() != typeof(Card))
        {
            return false;
        }

        Card card = (Card)obj;

        return Suit == card.Suit && Rank == card.Rank;
    }

    public override int GetHashCode()
    {
        // XOR of the two enum hashes, so equal cards always hash alike, as Equals requires.
        return Suit.GetHashCode() ^ Rank.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("[Card: Suit={0}, Rank={1}, ImageName={2}]", Suit, Rank, ImageName);
    }
}

public class CardRandomizer
{
    private RandomGenerator gen = new RandomGenerator();

    public CardRandomizer()
    {
    }

    /// <summary>
    /// Draws a random suit and rank and retries while an equal card is in deck. A 52-card list
    /// returns null, since no unused card could remain.
    /// </summary>
    public Card NewCard(List<Card> deck)
    {
        if (deck.Count == 52)
        {
            Debug.Log("Card randomizer null");
            return null;
        }

        Card.Suits[] suits = (Card.Suits[])Enum.GetValues(typeof(Card.Suits));
        Card.Ranks[] ranks = (Card.Ranks[])Enum.GetValues(typeof(Card.Ranks));

        // GetInt includes its upper bound, so Length - 1 is the last index.
        Card card = new Card(suits[gen.GetInt(0, suits.Length - 1)], ranks[gen.GetInt(0, ranks.Length - 1)]);

        while (deck.Contains(card))
        {
            card = new Card(suits[gen.GetInt(0, suits.Length - 1)], ranks[gen.GetInt(0, ranks.Length - 1)]);
        }

        return card;
    }

    public List<Card> NewDeck()
    {
        // Five distinct cards: each draw excludes the cards already added.
        List<Card> newDeck = new List<Card>(5);
        for (int i = 0; i < 5; i++)
        {
            newDeck.Add(NewCard(newDeck));
        }

        return newDeck;
    }

}
