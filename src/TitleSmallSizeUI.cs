
/// <summary>
/// Subclass of TitleUI that adds nothing and behaves exactly like it.
/// </summary>
class TitleSmallSizeUI : TitleUI {

}
