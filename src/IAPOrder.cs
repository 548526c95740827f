/// <summary>
/// Takes a store purchase result code; the menu command driver refuses to call it by name.
/// </summary>
public interface IAPOrder
{
    void ReceiveResult(int resultCode);
}
