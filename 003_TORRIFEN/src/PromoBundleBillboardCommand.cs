/// <summary>
/// The promo bundle card of the home menu. Its screen is not in this tree.
/// </summary>
public class PromoBundleBillboardCommand : TypedBaseCommand<PromoBundleBillboardCommand>
{
}
