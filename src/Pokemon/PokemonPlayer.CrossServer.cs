/*
 * Loads this cid's messages from cross-server storage and converts each one into a Message whose
 * sender is mapped with ToPokemonPlayerInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using Game;
using Backend;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        public async System.Threading.Tasks.Task<List<Message>> LoadMessges()
        {
            var crossServerDataStorage = Game.VeldaTec.CrossServerDataStorage;
            // Without cross-server storage the method returns null, but storage with no messages
            // yields an empty list, so callers can tell the two cases apart.
            if( crossServerDataStorage != null )
            {
                var messages = await crossServerDataStorage.GetAllMessage(Game.VeldaTec.Cid);
                if(messages != null && messages.Count > 0)
                {
                    Func<PokemonBackend.Message, Message> func = (e) =>
                    {
                        var msg = new Message();
                        msg.id = e.id;
                        msg.sender = ToPokemonPlayerInfo(e.sender);
                        msg.content = e.content;
                        msg.time = e.time;
                        return msg;
                    };

                    return messages.Select(func).ToList();
                }

                return new List<Message>();
            }

            return null;
        }
    }
}
