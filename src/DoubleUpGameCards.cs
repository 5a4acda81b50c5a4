/*
 * Keeps a row of at most six suit cards in a grid, newest first. Start runs as a coroutine that
 * sets the static instance and then seeds six random cards, one per end of frame. addCardToStack
 * takes "start" for a random suit or a sprite name to show, sizes the card to the grid cell, puts
 * it at the front, renumbers every card's name, drops the oldest beyond six and repositions the
 * grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DoubleUpGameCards : MonoBehaviour {
    public GameObject cardPrefab;
    public static DoubleUpGameCards instance;
    int nameIndex;

    List<GameObject> cards;
    RandomGenerator rand;
    UIGrid grid;

    UIWidget cardWidget;

    public int depth = 10;

    IEnumerator Start() {
        instance = this;
        grid = gameObject.GetComponent<UIGrid>();
        cards= new List<GameObject>();
        rand = new RandomGenerator();
        depth = 10;
        for(int i = 0; i < 6; i++) {
            yield return new WaitForEndOfFrame();
            addCardToStack("start");
        }
    }

    public void addCardToStack(string addCardName) {

        GameObject card = NGUITools.AddChild(grid.gameObject, cardPrefab);

        cardWidget = card.GetComponent<UIWidget>();

        float height = grid.cellHeight;
        // Width follows the widget's aspect ratio at the cell height, so a 0.7 ratio with 100
        // height gives 70.
        float width = cardWidget.aspectRatio * height;

        cardWidget.height = (int)height;
        cardWidget.width = (int)width;
        card.transform.localPosition = Vector3.zero;
        card.transform.localScale = Vector3.one;

        if(addCardName.Equals("start")) {
            // random
            var random = rand.GetInt(0, 100);
            // Bands of 25 over the roll pick the suit. Any value from 75 upward, or outside 0..74,
            // falls to trefl.
            if(random >= 0 && random < 25) {
                card.GetComponent<UISprite>().spriteName = "pik";
            } else if(random >= 25 && random < 50) {
                card.GetComponent<UISprite>().spriteName = "serce";
            } else if(random >= 50 && random < 75) {
                card.GetComponent<UISprite>().spriteName = "szalek";
            } else {
                card.GetComponent<UISprite>().spriteName = "trefl";
            }
        } else {
            card.GetComponent<UISprite>().spriteName = addCardName;
        }

        nameIndex++;
        // Inserting at the front makes the newest card Card0 after the renaming below.
        cards.Insert(0, card);

        int index = 0;
        foreach(var c in cards) {
            c.name = "Card" + index;
            index++;
        }

        // Cards are added one at a time, so the list holds at most seven here and only the oldest,
        // at index 6, is removed.
        for(int i = 6; i < cards.Count; i++) {
            Destroy(cards[i]);
            cards.RemoveAt(i);
        }

        grid.Reposition();
    }
}
