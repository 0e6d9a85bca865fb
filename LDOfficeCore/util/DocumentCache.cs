using System;
using System.Collections.Generic;
using System.Linq;
using LDOfficeCore.bean;

namespace LDOfficeCore.util
{
    /// <summary>The repository documents that Office has open, by their local file.</summary>
    public interface IDocumentCache
    {
        void Add(LDDocument document);

        /// <summary>Replaces the entry of the document with that ID.</summary>
        void Update(long id, LDDocument document);

        bool ContainsLocalFilename(string localFilename);

        LDDocument GetByLocalFilename(string localFilename);

        void RemoveByLocalFilename(string localFilename);
    }

    /// <summary>The process's one document cache, kept in memory and keyed by local file name.</summary>
    public class DocumentMemCache : IDocumentCache
    {
        private static readonly DocumentMemCache instance = new DocumentMemCache();

        private readonly Dictionary<string, LDDocument> documents = new Dictionary<string, LDDocument>(StringComparer.OrdinalIgnoreCase);

        private DocumentMemCache()
        {
        }

        public static IDocumentCache GetInstance()
        {
            return instance;
        }

        public void Add(LDDocument document)
        {
            lock (documents)
            {
                documents[document.LocalFilename] = document;
            }
        }

        public void Update(long id, LDDocument document)
        {
            lock (documents)
            {
                foreach (string key in documents.Where(e => e.Value.ID == id).Select(e => e.Key).ToList())
                {
                    documents.Remove(key);
                }
                documents[document.LocalFilename] = document;
            }
        }

        public bool ContainsLocalFilename(string localFilename)
        {
            lock (documents)
            {
                return localFilename != null && documents.ContainsKey(localFilename);
            }
        }

        /// <summary>The cached document, or null when none has that local file.</summary>
        public LDDocument GetByLocalFilename(string localFilename)
        {
            lock (documents)
            {
                LDDocument document;
                return localFilename != null && documents.TryGetValue(localFilename, out document) ? document : null;
            }
        }

        public void RemoveByLocalFilename(string localFilename)
        {
            lock (documents)
            {
                documents.Remove(localFilename);
            }
        }
    }

    /// <summary>The folders used most recently.</summary>
    public interface IFolderCache
    {
        /// <summary>Puts the folder first; the oldest one drops out past the capacity.</summary>
        void Add(LDFolder folder);

        /// <summary>The folders, newest first.</summary>
        List<LDFolder> GetFolders();
    }

    /// <summary>The process's one folder cache, in memory.</summary>
    public class FolderCache : IFolderCache
    {
        private static FolderCache instance;

        private readonly List<LDFolder> folders = new List<LDFolder>();
        private int capacity;

        private FolderCache(int capacity)
        {
            this.capacity = capacity;
        }

        /// <summary>The cache; a later call with another capacity changes it.</summary>
        public static IFolderCache GetInstance(int capacity)
        {
            if (instance == null)
            {
                instance = new FolderCache(capacity);
            }
            instance.capacity = capacity;
            return instance;
        }

        public void Add(LDFolder folder)
        {
            if (folder == null) return;
            folders.RemoveAll(f => f.ID == folder.ID);
            folders.Insert(0, folder);
            if (folders.Count > capacity)
            {
                folders.RemoveRange(capacity, folders.Count - capacity);
            }
        }

        public List<LDFolder> GetFolders()
        {
            return new List<LDFolder>(folders);
        }
    }
}
