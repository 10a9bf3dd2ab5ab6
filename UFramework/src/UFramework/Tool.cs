/*
 * Helpers of the config code. DeepCopy copies a message, or a list of messages row by row, so
 * that the copy shares nothing with the original; other values are returned as they are.
 */
using System;
using System.Collections;
using Google.Protobuf;

namespace UFramework
{
    public static class Tool
    {
        public static T DeepCopy<T>(T obj)
        {
            return (T)Copy(obj);
        }

        private static object Copy(object obj)
        {
            IMessage message = obj as IMessage;
            if (message != null)
            {
                IMessage copy = (IMessage)Activator.CreateInstance(message.GetType());
                copy.MergeFrom(message.ToByteArray());
                return copy;
            }

            IList list = obj as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(list.GetType());
                foreach (object item in list)
                    copy.Add(Copy(item));
                return copy;
            }

            return obj;
        }
    }
}
