/*
 * An empty marker event; EventDispatcher routes it by its type alone.
 */
namespace GameEvent
{
    public class SaleOffItemUnlockedEvent
    {
    }
}
