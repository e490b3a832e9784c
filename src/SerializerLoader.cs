/*
 * Loads the MemIndex, Map and Alias lookup files, plus an optional sort index, on pooled threads
 * queued through ThreadPoolWait inside LoadSerializers. Each callback assigns its result directly
 * to one internal field. The MemIndex load goes through a LoadContext carrying path and owner. The
 * constructor only stores paths and flags.
 */
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.Threading;
using System;
using System.Threading;

class SerializerLoader
{
    internal MemLUPSSerializer MemSerializer;
    internal MapLUPSSerializer MapSerializer;
    internal AliasMapsLUPSerializer AliasSerializer;
    internal int[] SortIndexes;

    private string basePath;
    private Boolean loadSortIndexes;
    private Boolean extraOption;
    private string sortIndexPath;

    public SerializerLoader(string basePath, bool loadSortIndexes, bool extraOption, string sortIndexPath)
    {
        this.basePath = basePath;
        this.loadSortIndexes = loadSortIndexes;
        this.extraOption = extraOption;
        this.sortIndexPath = sortIndexPath;
    }

    public void LoadSerializers()
    {
        LoadContext context = new LoadContext();

        context.Owner = this;

        ThreadPoolWait threadPoolWait = new ThreadPoolWait();

        // Plain concatenation, so basePath needs a trailing separator: "data\" gives
        // "data\MemIndex.lup", while "data" gives "dataMemIndex.lup".
        context.FilePath = basePath + "MemIndex.lup";

        threadPoolWait.QueueUserWorkItem(new WaitCallback(context.LoadMemSerializer));

        threadPoolWait.QueueUserWorkItem(new WaitCallback(LoadMapSerializer));

        threadPoolWait.QueueUserWorkItem(new WaitCallback(LoadAliasSerializer));

        if (loadSortIndexes)
        {
            // The sort index comes from sortIndexPath, not basePath, and SortIndexes stays null
            // when loadSortIndexes is false.
            threadPoolWait.QueueUserWorkItem(new WaitCallback(LoadSortIndexFile));
        }

        // The fields are written by the queued callbacks, so they should be read only after this
        // wait returns.
        threadPoolWait.WaitOne();
    }

    private void LoadMapSerializer(object state)
    {
        MapSerializer = MapLUPSSerializer.DeSerialise(basePath + "Map.lup");
    }

    private void LoadAliasSerializer(object state)
    {
        AliasSerializer = AliasMapsLUPSerializer.DeSerialise(basePath + "Alias.lup");
    }

    private void LoadSortIndexFile(object state)
    {
        SortIndexes = MemLUPSSerializer.GetPCLookup(sortIndexPath);
    }

    internal sealed class LoadContext
    {
        public string FilePath;
        public SerializerLoader Owner;

        internal void LoadMemSerializer(object state)
        {
            Owner.MemSerializer = MemLUPSSerializer.DeSerialise(FilePath);
        }
    }
}
