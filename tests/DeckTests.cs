/*
 * Checks, for each of the three levels, the deck that ClassicGameMode builds: how many cards and
 * symbol slots it has, that no card repeats a symbol, and that every pair of cards shares exactly
 * one symbol.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DeckTests
{
    // The rule every mode rests on: any two cards of a level share exactly one symbol.
    [Theory]
    [InlineData(Card.GameLevel.Easy, 21, 5)]
    [InlineData(Card.GameLevel.Normal, 31, 6)]
    [InlineData(Card.GameLevel.Hard, 57, 8)]
    public void EveryTwoCardsShareExactlyOneSymbol(Card.GameLevel level, int cards, int symbols)
    {
        GameObject holder = new GameObject("Mode");
        // The holder is made inactive first so that the level can be set before activation runs
        // Awake and OnEnable on the mode.
        holder.SetActive(false);
        ClassicGameMode mode = holder.AddComponent<ClassicGameMode>();
        mode.level = level;
        holder.SetActive(true);

        // The deck is a private field declared on the base class Card, so it is read by reflection
        // from that type; each row is a card and each column a symbol slot.
        int[,] deck = (int[,])typeof(Card).GetField("gameCard", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(mode);
        Assert.Equal(cards, deck.GetLength(0));
        Assert.Equal(symbols, deck.GetLength(1));
        for (int a = 0; a < cards; a++)
        {
            Assert.Equal(symbols, Enumerable.Range(0, symbols).Select(i => deck[a, i]).Distinct().Count());
            for (int b = a + 1; b < cards; b++)
            {
                // Counts the symbols of card a that appear anywhere on card b; on Easy this checks
                // 21 × 20 / 2 = 210 pairs.
                int shared = Enumerable.Range(0, symbols).Count(i => Enumerable.Range(0, symbols).Any(j => deck[a, i] == deck[b, j]));
                Assert.True(shared == 1, $"{level}: cards {a} and {b} share {shared} symbols");
            }
        }
    }
}
