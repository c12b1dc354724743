/*
 * Plain message record: id, time, sender key and text, no behaviour.
 */
using System;
using Game;

namespace Pokemon
{
    public class MessageAbastract
    {
        public int id;
        public DateTime time;
        public Game.PlayerKey sender;
        public string content;
    }
}
