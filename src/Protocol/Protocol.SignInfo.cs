// Some files name QuestCategory, Nature and SignInfo as Pokemon.Protocol.X, others bare without
// a using of that namespace.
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
}
