/// <summary>
/// Callback receiving a success flag and the resulting bonus gift.
/// </summary>
public delegate void CallbackBonusGift(bool success, BonusGift gift);
