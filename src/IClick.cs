/// <summary>
/// Declares a single OnClick contract; with no modifier the interface is internal.
/// </summary>
interface IClick
{
    void OnClick();
}
