/// <summary>
/// Inherits SoomlaIAPStore unchanged, so the tests expect the same report.
/// </summary>
public class CydezaNKIAPStore : SoomlaIAPStore
{
}
