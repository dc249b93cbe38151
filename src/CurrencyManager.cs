using UnityEngine;

/// <summary>
/// Adds to and takes from the player's saved currency, saving after each change.
/// </summary>
public class CurrencyManager : Singleton<CurrencyManager>
{
    public Currency currency
    {
        get { return SingletonSerialized<SaveManager>.instance.saveData.currency; }
    }

    public void AddCurrency(Currency amount)
    {
        SingletonSerialized<SaveManager>.instance.saveData.currency = currency + amount;
        SingletonSerialized<SaveManager>.instance.Save();
    }

    public void SubtractCurrency(Currency amount)
    {
        SingletonSerialized<SaveManager>.instance.saveData.currency = currency - amount;
        SingletonSerialized<SaveManager>.instance.Save();
    }
}
