
/// <summary>
/// The login screen for screens narrower than 16:9: all login behaviour unchanged, under its own
/// name.
/// </summary>
class LoginSmallSizeUI : LoginUI {

}
