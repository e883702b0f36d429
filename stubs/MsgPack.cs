// Stand-in for MsgPack's ObjectPacker: hands on to the MessagePack package with its contractless
// resolver.
using System;
using MessagePack;
using MessagePack.Resolvers;

namespace MsgPack
{
    public class ObjectPacker
    {
        public byte[] Pack(object o) { return MessagePackSerializer.Serialize(o.GetType(), o, ContractlessStandardResolver.Options); }
        public object Unpack(Type type, byte[] buf) { return MessagePackSerializer.Deserialize(type, buf, ContractlessStandardResolver.Options); }
    }
}
