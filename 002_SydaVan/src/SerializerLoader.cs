/*
 * Loads three deserialized lookup objects, and optionally an int key index, into public fields,
 * each in its own work item queued on a waiter from PAFResources. LoadSerializers builds every
 * file path from m_Origin plus a PAFResources name and returns after the waiter's wait call, so
 * the fields should be read only after it returns. The mem loader runs through a
 * SerializerLoadState holder carrying its path and the owning loader, while the map and alias
 * loaders are instance methods that build their own paths.
 */
using BinarySerialization;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.Threading;
using System.Threading;

internal class SerializerLoader
{
    internal AliasMapsLUPSerializer aliasSerializer = null;
    internal MapLUPSSerializer mapSerializer = null;
    internal MemLUPSSerializer memSerializer = null;
    internal int[] keyIndex = null;
    private bool m_Obfus;
    private bool m_OldAddFix;
    private string m_Origin;
    private string m_Version;

    public SerializerLoader(string origin, bool obfus, bool oldAddFix, string version = null)
    {
        this.m_Origin = origin;
        this.m_Obfus = obfus;
        this.m_OldAddFix = oldAddFix;
        this.m_Version = version;
    }

    public void LoadSerializers()
    {
        SerializerLoadState state = new SerializerLoadState();
        state.owner = this;
        ThreadPoolWait waiter = PAFResources.Waiter();
        state.path = this.m_Origin + PAFResources.m_MEMDATAINIT;
        waiter.QueueUserWorkItem(new WaitCallback(state.LoadMemSerializer));
        waiter.QueueUserWorkItem(new WaitCallback(this.LoadMapSerializer));
        waiter.QueueUserWorkItem(new WaitCallback(this.LoadAliasSerializer));
        // keyIndex is queued only when m_Obfus is true; otherwise it stays null.
        if (this.m_Obfus)
        {
            waiter.QueueUserWorkItem(new WaitCallback(this.LoadKeyIndex));
        }
        // Blocks the caller on the waiter until the queued loads report completion.
        waiter.WaitforComplete();
    }

    private void LoadMapSerializer(object rq)
    {
        mapSerializer = BurstableSerializer.Deserialize<MapLUPSSerializer>(m_Origin + PAFResources.m_AMAPINIT, BinarySerializationEvent.FileByFileName);
    }

    private void LoadAliasSerializer(object rq)
    {
        aliasSerializer = BurstableSerializer.Deserialize<AliasMapsLUPSerializer>(m_Origin + PAFResources.m_ALMAPINIT, BinarySerializationEvent.FileByFileName);
    }

    private void LoadKeyIndex(object rq)
    {
        keyIndex = SydaVan.Core.Indexes.SQLLite.IndexLUPs.GetLUPs(m_Version);
    }

    /// <summary>
    /// Carries the path computed in LoadSerializers and writes the deserialized result back onto
    /// owner's memSerializer field.
    /// </summary>
    internal sealed class SerializerLoadState
    {
        public string path;
        public SerializerLoader owner;

        internal void LoadMemSerializer(object rq)
        {
            owner.memSerializer = BurstableSerializer.Deserialize<MemLUPSSerializer>(path, BinarySerializationEvent.FileByFileName);
        }
    }
}
