/// <summary>
/// Callback that receives social authentication data.
/// </summary>
public delegate void CallbackSocialAuthData(SocialAuthData data);
