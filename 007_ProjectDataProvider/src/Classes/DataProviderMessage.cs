/*
 * Carries one message between linked providers: Type and Key are set only by the constructor,
 * while Content, Value and ItemData are settable payloads that default to null.
 */
using System;
using ProjectDataProvider.Enums;

namespace ProjectDataProvider.Classes
{
    public class DataProviderMessage
    {

        public MessageType Type { get; private set; }

        public int Key { get; private set; }

        public object Content { get; set; }

        public object Value { get; set; }

        public object ItemData { get; set; }


    






        public DataProviderMessage(MessageType type, int key, object content = null, object value = null, object itemData = null)
        {
            this.Type = type;
            this.Key = key;
            this.Content = content;
            this.Value = value;
            this.ItemData = itemData;
        }
    }
}
