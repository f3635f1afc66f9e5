/*
 * Presents one list of catalogs drawn from one of three native sources: a catalog set, or a
 * manager's ordinary catalogs, or a manager's stock catalogs. The constructor that is used fixes
 * the mode. With a manager, m_mgr is non-null and m_bStockCat chooses stock or ordinary catalogs;
 * otherwise m_catSet is used. Each member tests m_mgr first and then the stock flag. Items are
 * handed out as non-owning wrappers from CatalogItem.Create, so each one gets the subclass of its
 * native type. Searches by item or by Guid walk the list linearly, making native calls at every
 * step.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using System.Collections;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
    public sealed partial class CatalogItemCollection : ICollection
    {
        /// <summary>
        /// The constructors set exactly one of m_mgr and m_catSet; m_bStockCat is read only when
        /// m_mgr is set.
        /// </summary>
        unsafe private AcTcManager *m_mgr;
        private bool m_bStockCat;
        unsafe private AcTcCatalogSet *m_catSet;

        /// <summary>
        /// Catalog-set mode: the manager stays null and the stock flag stays false. The fields are
        /// stored before the null check is made.
        /// </summary>
        unsafe internal CatalogItemCollection(AcTcCatalogSet *catalogSet)
        {
            m_catSet = catalogSet;
            m_mgr = null;
            m_bStockCat = false;
            if (catalogSet == null)
            {
                throw new System.ArgumentNullException();
            }
        }

        /// <summary>
        /// Manager mode: stockCatalogItem decides whether every member works on stock catalogs or
        /// on ordinary ones.
        /// </summary>
        unsafe internal CatalogItemCollection(AcTcManager *manager, bool stockCatalogItem)
        {
            m_mgr = manager;
            m_catSet = null;
            m_bStockCat = stockCatalogItem;

            if (manager == null)
            {
                throw new System.ArgumentNullException();
            }

        }

        public unsafe int Count
        {
            get
            { 
                if (m_mgr != null)
                {
                    if (m_bStockCat)
                    {
                        int count = AcTcManager_GetNumStockCatalogs(m_mgr);
                        GC.KeepAlive(this);
                        return count;
                    }
                    else
                    {
                        int count = AcTcManager_GetNumCatalogs(m_mgr);
                        GC.KeepAlive(this);
                        return count;
                    }
                }

                // Reached only in catalog-set mode.
                int countCatSet = AcTcCatalogSet_GetNumCatalogs(m_catSet);
                GC.KeepAlive(this);
                return countCatSet;
            }

            // The setter exists but throws, so the count changes through Add, Remove or the native
            // side and never by assignment.
            set
            {
                throw new InvalidOperationException();
            }
        }

        public unsafe CatalogItem this[int index]
        {
            get
            {
                // No range check is made here: index goes straight to native code, and a null
                // native result comes back as null through Create.
                AcTcCatalogItem *pItem;
                if (m_mgr != null)
                {
                    if (m_bStockCat)
                    {
                        pItem = AcTcManager_GetStockCatalog(m_mgr, index);
                    }
                    else
                    {
                        pItem = AcTcManager_GetCatalog(m_mgr, index);
                    }
                }
                else
                {
                    pItem = AcTcCatalogSet_GetCatalog(m_catSet, index);
                }

                IntPtr ptr = new IntPtr(pItem);
                CatalogItem catItem = CatalogItem.Create(ptr, false);
                GC.KeepAlive(this);
                return catItem;
            }
        }

        /// <summary>
        /// The enumerator gets the same three fields, so it walks the same source as this
        /// collection.
        /// </summary>
        public unsafe System.Collections.IEnumerator GetEnumerator()
        {
            return new CatalogItemEnumeratorImpl(m_mgr, m_bStockCat, m_catSet);
        }

        public void CopyTo(CatalogItem[] array, int index)
        {
            // Count is read again on every pass, which is one native call per item. For example,
            // Count 2 with index 3 fills array[3] and array[4], so the array needs at least index
            // + Count slots.
            for (int i = 0; i < Count; i++)
            {
                array[i+index] = this[i];
            }
        }

        public unsafe void Add(CatalogItem item)
        {
            // In manager mode the item is registered with the manager, and in set mode it is added
            // to the set; the results of these native calls are not checked.
            if (m_mgr != null)
            {
                if (m_bStockCat)
                {
                    AcTcManager_RegisterStockCatalog(m_mgr, item.GetImpObj());
                }
                else
                {
                    AcTcManager_RegisterCatalog(m_mgr, item.GetImpObj());
                }
            }
            else
            {
                AcTcCatalogSet_AddCatalog(m_catSet , item.GetImpObj() );
            }
            GC.KeepAlive(this);
        }

        unsafe public void Remove(CatalogItem catalogItem)
        {
            if (m_mgr != null)
            {
                if (m_bStockCat)
                {
                    int index = -1;
                    // The match is by native pointer, not by ID, so a different wrapper over the
                    // same native item is still found.
                    for (int i = 0; i < AcTcManager_GetNumStockCatalogs(m_mgr) ; i++)
                    {
                        if (AcTcManager_GetStockCatalog(m_mgr, i) == catalogItem.GetImpObj())
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index != -1)
                    {
                        AcTcManager_DeleteStockCatalog(m_mgr, index);
                        // The caller's wrapper is switched to autoDelete true only in this stock
                        // branch; the catalog-set branch below makes no such switch.
                        Interop.SetAutoDelete(catalogItem, true);
                    }
                    else
                    {
                        throw new System.ArgumentException();
                    }
                }
                else
                {
                    // Ordinary catalogs registered with a manager cannot be removed through this
                    // collection.
                    throw new System.InvalidOperationException();
                }
            }
            else
            {
                int index = -1;
                for (int i = 0; i < AcTcCatalogSet_GetNumCatalogs(m_catSet); i++)
                {
                    if (AcTcCatalogSet_GetCatalog(m_catSet, i) == catalogItem.GetImpObj())
                    {
                        index = i;
                        break;
                    }
                }
                if (index == -1)
                {
                    throw new System.ArgumentException();
                }
                else
                {
                    AcTcCatalogSet_DeleteCatalog(m_catSet, index);
                }
            }

            GC.KeepAlive(this);
        }

        unsafe public void Remove(Guid guid)
        {
            // Find returns null when no item has the Guid, and that value is passed on to Remove
            // as is.
            Remove(this.Find(guid));
        }

        /// <summary>
        /// Returns the item whose ID is the given Guid, or null when none has it.
        /// </summary>
        public CatalogItem Find(Guid guid)
        {
            for (int i = 0; i < Count; i++)
            {
                // Each step builds a new wrapper and reads its ID natively, so several native
                // calls are made per item before a match.
                CatalogItem item = this[i];
                if (item.ID == guid)
                {
                    return item;
                }
            }
            return null;
        }

        public object SyncRoot
        {
            get
            {
                // No synchronization object is provided, which matches IsSynchronized returning
                // false.
                return null;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        unsafe void ICollection.CopyTo(Array array, int index)
        {
            for (int i = 0; i < Count; i++)
            {
                // Array.SetValue lets an array of any element type receive the items; as in the
                // typed CopyTo, slots start at index.
                array.SetValue(this[i], i+index);
            }
            GC.KeepAlive(this);    
        }
    }
  
}
