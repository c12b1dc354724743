/*
 * Rebuilds the cached _mails list from the stored player mails, turning each stored item string
 * into an Item list.
 */
using System;
using System.Collections.Generic;
using EasyGame;
using Game;
using Backend;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        public async System.Threading.Tasks.Task<List<MailItem>> LoadMails(bool login = false)
        {
            // Without a data store, the cached _mails is returned unchanged.
            if(Game.VeldaTec.DataStorage != null)
            {
                var mails = await Game.VeldaTec.DataStorage.LoadPlayerMails((long)Key);
                int num = mails.Count;
                // The new-mail notice is sent only on login, and only when at least one mail
                // exists.
                if(login && num > 0)
                    IGameNotifyProxy.OnNewMail(Connection);

                _mails = new List<MailItem>(num);
                for (int i = 0; i < num; i++)
                {
                    var mail = mails[i];
                    List<Item> items = null;
                    // A mail with an empty item string keeps a null item list.
                    if (!String.IsNullOrEmpty(mail.items))
                    {
                        items = mail.items.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
                    }
                    _mails.Add(new MailItem(mail.id, mail.sender, mail.title, mail.detail, items, mail.time));
                }
            }

            return _mails;
        }
    }
}
