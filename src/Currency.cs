/*
 * Holds collectable, coin and star counts. The + and - operators combine them field by field into
 * a new Currency and leave both operands unchanged.
 */
using UnityEngine;


[System.Serializable]
public class Currency 
{
    public int collectables;
    public int coins;
    public int stars;

    public Currency()
    {
        collectables = 0;
        coins = 0;
        stars = 0;
    }

    public Currency(int collectable = 0, int coins = 0, int stars = 0)
    {
        this.collectables = collectable;
        this.coins = coins;
        this.stars = stars;
    }

    #region Operators
    public static Currency operator +(Currency c1, Currency c2)
    {
        return new Currency(c1.collectables + c2.collectables, c1.coins + c2.coins, c1.stars + c2.stars);
    }

    public static Currency operator -(Currency c1, Currency c2)
    {
        // There is no clamping, so 5 - 8 collectables gives -3.
        return new Currency(c1.collectables - c2.collectables, c1.coins - c2.coins, c1.stars - c2.stars);
    }

    #endregion //Operators
}
