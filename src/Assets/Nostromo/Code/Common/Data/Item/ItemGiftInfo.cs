/*
 * Gift details: sender nick, sender and receiver race numbers, and message.
 */
namespace Nostromo.Code.Common.Data.Item
{
    public class ItemGiftInfo
    {
        public string FromNick { get; set; }
        public int FromRace { get; set; }
        public int ToRace { get; set; }
        public string Message { get; set; }
    }
}
