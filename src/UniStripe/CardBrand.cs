namespace UniStripe
{
    /// <summary>
    /// The brands Card.GetCardBrand tells apart by the number's prefix.
    /// </summary>
    public enum CardBrand
    {
        Unknown,
        Visa,
        Amex,
        MasterCard,
        Discover,
        JCB,
        DinersClub,
        UnionPay
    }
}
