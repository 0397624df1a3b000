/// <summary>
/// The promo bundle card of the home menu.
/// </summary>
public class PromoBundleBillboardCommand : TypedBaseCommand<PromoBundleBillboardCommand>
{
}
