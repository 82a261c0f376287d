namespace Oca.Occ.Proxies.Workers.BlockMatrix
{
    using System;
    using System.Collections.ObjectModel;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.BlockMatrix;
    using Oca.Occ.DataTypes.Framework;

    public partial class OcaBlockProxy
    {
        /// <summary>
        /// All members of the block and of the blocks inside it, each with the ONo of its
        /// containing block.
        /// </summary>
        public unsafe OcaStatus GetMembersRecursive(out ReadOnlyCollection<OcaBlockMember> members)
        {
            global::OcaNative.NativeBlockMemberList* nativeMembers;
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaBlockProxy_GetMembersRecursive((ushort)SessionID, (uint)TargetONo, out nativeMembers);
            members = (null != nativeMembers) ? BlockMemberMarshaller.ConvertNativeToManaged(nativeMembers) : new ReadOnlyCollection<OcaBlockMember>(new OcaBlockMember[0]);
            return (OcaStatus)(byte)status;
        }
    }
}
