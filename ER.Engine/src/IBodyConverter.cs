/*
 * Declares a conversion step that takes a message body and returns one.
 */
using Common;

namespace ER.Engine
{
    internal interface IBodyConverter
    {
        IMessageBody Proceed(IMessageBody messageBody);
    }
}
