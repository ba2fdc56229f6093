/*
 * Base for data kept in a file under persistentDataPath. Initialize(fileName) writes when the file
 * is missing and reads when it exists; subclasses supply Init and both hooks.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    [Serializable]
    public class XJProtobufHelper
    {
        protected string protobufFilePath;

        public XJProtobufHelper()
        {
        }

        public virtual void Init()
        {
        }

        protected void Initialize(string fileName)
        {
            // Whether the file exists after first run depends on the subclass's WriteToProtobuf.
            protobufFilePath = Application.persistentDataPath + "/" + fileName;
            if (!System.IO.File.Exists(protobufFilePath))
            {
                WriteToProtobuf();
            }
            else
            {
                ReadFromProtobuf();
            }
        }

        public virtual void ReadFromProtobuf()
        {

        }

        public virtual void WriteToProtobuf()
        {

        }
    }
}
