/*
 * Tests the per-scheme side of the tool palette API: a CatalogFolder with a root catalogs.txt plus
 * A/ and B/ subfolders yields two schemes, A and B, each with its own catalog file. Folder() loads
 * the manager's catalogs right after writing the files, so every test starts with Schemes already
 * populated. Schemes and catalogs are compared through their UnmanagedObject pointers, so a check
 * holds for the same underlying object whichever wrapper an accessor returns. A Scheme hands out a
 * CatalogSet for each catalog type. Loads, saves and unloads can go through either the set or the
 * scheme, and both views see the same catalogs.
 */
using System;
using System.Collections;
using System.Linq;
using Autodesk.AutoCAD.Windows.ToolPalette;
using Xunit;

namespace ToolPalette.Tests
{
    public class SchemeTests
    {
        const string Shared = "44444444-0000-0000-0000-000000000001";
        const string OwnA = "44444444-0000-0000-0000-0000000000a1";

        static CatalogFolder Folder()
        {
            var folder = new CatalogFolder();
            folder["catalogs.txt"] = "catalog " + Shared + "\n";
            folder["A/catalogs.txt"] = "catalog " + OwnA + "\n";
            // B's file repeats the root catalog's ID while A has its own, so the two schemes
            // differ in what they load.
            folder["B/catalogs.txt"] = "catalog " + Shared + "\n";
            ToolPaletteManager.Manager.LoadCatalogs();
            return folder;
        }

        /// <summary>
        /// Maps any sequence of schemes to their native pointers, so that the collection, a copied
        /// array and an object array all compare as plain IntPtr arrays; a non-Scheme element makes
        /// Cast throw.
        /// </summary>
        static IntPtr[] Pointers(IEnumerable schemes)
        {
            return schemes.Cast<Scheme>().Select(s => s.UnmanagedObject).ToArray();
        }

        [Fact]
        public void SchemesCountIndexEnumerateCopyFindRemove()
        {
            using (Folder())
            {
                SchemeCollection schemes = ToolPaletteManager.Manager.Schemes;
                Assert.Equal(2, schemes.Count);
                // Index order is A then B, as Find("B") matching index 1 below confirms.
                IntPtr[] byIndex = { schemes[0].UnmanagedObject, schemes[1].UnmanagedObject };
                Assert.Equal(byIndex, Pointers(schemes));
                var copy = new Scheme[3];
                // Copying at offset 1 leaves slot 0 null, so only the last two slots are compared.
                schemes.CopyTo(copy, 1);
                Assert.Equal(byIndex, Pointers(copy.Skip(1)));
                var objects = new object[2];
                ((ICollection)schemes).CopyTo(objects, 0);
                Assert.Equal(byIndex, Pointers(objects));
                Assert.Equal(byIndex[1], schemes.Find("B").UnmanagedObject);
                Assert.Null(schemes.Find("C"));

                // Remove accepts a Scheme or a name: removing index 0 leaves B alone, then
                // removing B by name empties the collection.
                schemes.Remove(schemes[0]);
                Assert.Equal(new[] { byIndex[1] }, Pointers(schemes));
                schemes.Remove("B");
                Assert.Equal(0, schemes.Count);
            }
        }

        [Fact]
        public void RemovingUnknownOrNullSchemeThrows()
        {
            using (Folder())
            {
                SchemeCollection schemes = ToolPaletteManager.Manager.Schemes;
                // An unknown name gives ArgumentException and a null Scheme gives
                // ArgumentNullException; the count of 2 confirms that neither failed call removed
                // anything.
                Assert.Throws<ArgumentException>(() => schemes.Remove("C"));
                Assert.Throws<ArgumentNullException>(() => schemes.Remove((Scheme)null));
                Assert.Equal(2, schemes.Count);
            }
        }

        [Fact]
        public void CatalogSetLoadAddSaveReadBackUnload()
        {
            using (var folder = Folder())
            {
                Scheme scheme = ToolPaletteManager.Manager.Schemes.Find("A");
                // The set keeps a link back to its scheme, and the catalogs it loads report that
                // same scheme.
                CatalogSet set = scheme.GetCatalogSet(CatalogTypeFlags.Catalog);
                Assert.Equal(scheme.UnmanagedObject, set.Scheme.UnmanagedObject);
                set.LoadCatalogs();
                Assert.Equal(scheme.UnmanagedObject, set.Catalogs[0].Scheme.UnmanagedObject);
                // A catalog from the manager's root list is added to A's set, so after the save
                // A's file holds both IDs, which are read back below in the order OwnA then
                // Shared.
                set.Catalogs.Add(ToolPaletteManager.Manager.Catalogs[0]);
                set.SaveCatalogs();
                set.UnloadCatalogs();
                Assert.Equal(0, set.Catalogs.Count);

                set.LoadCatalogs(LoadFlags.LoadLinks);
                Assert.Equal(new[] { new Guid(OwnA), new Guid(Shared) }, set.Catalogs.Cast<CatalogItem>().Select(c => c.ID));
                set.Catalogs.Remove(new Guid(OwnA));
                set.SaveCatalogs(SaveFlags.SaveLinksAsLinks);
                Assert.DoesNotContain(OwnA, folder["A/catalogs.txt"]);

                // Reloading through the scheme refreshes the set obtained earlier, which now holds
                // just Shared; the flagged scheme overloads for the Catalog type give the same
                // result.
                scheme.UnloadCatalogs();
                scheme.LoadCatalogs();
                Assert.Equal(1, set.Catalogs.Count);
                scheme.SaveCatalogs();
                scheme.UnloadCatalogs(CatalogTypeFlags.Catalog);
                scheme.LoadCatalogs(CatalogTypeFlags.Catalog, LoadFlags.LoadLinks);
                scheme.SaveCatalogs(CatalogTypeFlags.Catalog, SaveFlags.SaveLinksAsLinks);
                Assert.Equal(new Guid(Shared), set.Catalogs[0].ID);
            }
        }

        [Fact]
        public void CatalogSetRulesThrow()
        {
            using (Folder())
            {
                Scheme scheme = ToolPaletteManager.Manager.Schemes[0];
                // Loading shape catalogs with links through a scheme, and saving a scheme's
                // stock-tool set, both fail with AutoCAD's runtime exception.
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => scheme.LoadCatalogs(CatalogTypeFlags.ShapeCatalog, LoadFlags.LoadLinks));
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => scheme.GetCatalogSet(CatalogTypeFlags.StockToolCatalog).SaveCatalogs());
                // A set built from two combined type flags throws ArgumentNullException when its
                // Catalogs list is read.
                CatalogSet combined = scheme.GetCatalogSet(CatalogTypeFlags.Catalog | CatalogTypeFlags.StockToolCatalog);
                Assert.Throws<ArgumentNullException>(() => combined.Catalogs);
            }
        }

        [Fact]
        public void SettingsMakeDoubleLoadReadOnly()
        {
            using (Folder())
            {
                Scheme scheme = ToolPaletteManager.Manager.Schemes.Find("B");
                scheme.LoadCatalogs();
                // The first load leaves B's catalog writable.
                Assert.False(scheme.GetCatalogSet(CatalogTypeFlags.Catalog).Catalogs[0].IsReadOnly);
                try
                {
                    // SetSettings reports success with true, and with this flag on, loading again
                    // yields the catalog with Read access only.
                    Assert.True(Util.SetSettings(AcTcSettings.MakeMultipleLoadsReadOnly));
                    scheme.LoadCatalogs();
                    CatalogItem loadedTwice = scheme.GetCatalogSet(CatalogTypeFlags.Catalog).Catalogs[0];
                    Assert.Equal(AccessRight.Read, loadedTwice.AccessRight);
                }
                finally
                {
                    // Resetting to None in finally keeps the read-only setting from carrying into
                    // other tests, even when an assertion fails.
                    Util.SetSettings(AcTcSettings.None);
                }
            }
        }

        [Fact]
        public void HostInfoRejectsNegativeVersion()
        {
            // A first argument of -1 is refused with false, while 24 and 1 are accepted.
            Assert.False(Util.SetHostInfo(-1, 0, false));
            Assert.True(Util.SetHostInfo(24, 1, false));
        }
    }
}
