// Types the code names as Pokemon.Protocol.X (QuestCategory, Nature, SignInfo, Message) while
// other files in namespace Pokemon or Game name them without that using: the directive below
// makes Pokemon.Protocol visible in every file of the project.
global using Pokemon.Protocol;

using System.Collections.Generic;

namespace Pokemon.Protocol
{
    /// <summary>
    /// 签到: this month's sign-in record, the month's rewards and whether today is signed.
    /// </summary>
    public class SignInfo
    {
        public SignData signData;
        public List<Item> rewards;
        public int signed;
    }

    /// <summary>
    /// The chat message under its protocol name; the game builds and sends Pokemon.Message.
    /// </summary>
    public class Message : Pokemon.Message
    {
    }
}

// Several request and player files import Server.Protocol; none of its types is used.
namespace Server.Protocol
{
}
