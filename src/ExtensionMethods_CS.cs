/*
 * Extension helpers for prices paid in a resource named by PriceType: checking that the player
 * holds enough, deducting the cost, and looking up a resource's display suffix. Balances are read
 * from and written to GameController_CS.Instance, and suffix text comes from its
 * FieldsJsonManager. PayProjectWithValut checks the balance again itself and does nothing when the
 * balance is short.
 */
using UnityEngine;

public static class ExtensionMethods_CS
{
    public static bool ValutAvailable(this int price, PriceType priceType)
    {
        // A zero or negative price counts as affordable before the resource type is even checked.
        if (price <= 0)
            return true;

        if (priceType == PriceType.Money)
        {
            if (GameController_CS.Instance.Funds >= price)
            {
                return true;
            }
            return false;
        }

        if (priceType == PriceType.Creativity)
        {
            if (GameController_CS.Instance.Creativity >= price)
            {
                return true;
            }
            return false;
        }

        if (priceType == PriceType.Operations)
        {
            if (GameController_CS.Instance.Operations >= price)
            {
                return true;
            }
            return false;
        }

        if (priceType == PriceType.Trust)
        {
            if (GameController_CS.Instance.Trust >= price)
            {
                return true;
            }
            return false;
        }

        // A positive price in any PriceType not matched above, such as Yomi, is reported as not
        // affordable.
        return false;
    }

    public static void PayProjectWithValut(this int price, PriceType priceType)
    {
        // Deducts only when the balance covers the price; a short balance leaves state unchanged,
        // and nothing signals the failure to the caller.
        if (priceType == PriceType.Money)
        {
            if (GameController_CS.Instance.Funds >= price)
            {
                GameController_CS.Instance.SetFunds(GameController_CS.Instance.Funds - price);
            }
        }
        if (priceType == PriceType.Creativity)
        {
            if (GameController_CS.Instance.Creativity >= price)
            {
                GameController_CS.Instance.SetCreativity(GameController_CS.Instance.Creativity - price);
            }
        }

        if (priceType == PriceType.Operations)
        {
            if (GameController_CS.Instance.Operations >= price)
            {
                GameController_CS.Instance.SetOperations(GameController_CS.Instance.Operations - price);
            }
        }
    }

    public static string ValutSymbol(this PriceType type)
    {
        if (type == PriceType.Trust)
        {
            // Suffixes come from the loaded text fields, so each one is an empty string until
            // FieldsJsonManager.Init has loaded a matching key.
            return GameController_CS.Instance.FieldsJsonManager.GetString("TrustSuffix");
        }
        if (type == PriceType.Creativity)
        {
            return GameController_CS.Instance.FieldsJsonManager.GetString("CreativitySuffix");
        }
        if (type == PriceType.Money)
        {
            return GameController_CS.Instance.FieldsJsonManager.GetString("MoneySuffix");
        }
        if (type == PriceType.Operations)
        {
            return GameController_CS.Instance.FieldsJsonManager.GetString("OperationsSuffix");
        }
        if (type == PriceType.Yomi)
        {
            return GameController_CS.Instance.FieldsJsonManager.GetString("YomiSuffix");
        }
        return string.Empty;
    }
}
