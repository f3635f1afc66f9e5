// Stand-in for the host program's native tool-catalog library. It keeps the catalogs in memory
// and reads and writes them as plain text files under the folder that ACTC_ROOT names. Removed
// items are never freed, so managed wrappers stay safe; a NULL object pointer makes any entry
// point fail softly.
#pragma once
#include <cstdint>
#include <map>
#include <string>
#include <vector>

#define ACTC_API extern "C" __attribute__((visibility("default")))

// The layout of System.Guid.
struct Guid
{
    uint32_t data1;
    uint16_t data2, data3;
    uint8_t data4[8];
};

bool operator==(const Guid& a, const Guid& b);
bool parseGuid(const std::string& text, Guid& id);
std::string formatGuid(const Guid& id);
Guid newGuid();

// The values of the managed enums the library casts to and from.
enum ItemType { kTool = 1, kPackage = 2, kPalette = 4, kCategory = 8, kCatalog = 16, kStockTool = 32 };
enum SetType { kCatalogSet = 1, kStockToolSet = 2, kShapeSet = 4 };
enum { kLoadLinks = 1 };
enum { kSaveLinksAsLinks = 1, kSaveLinksAsEmbedded = 2 };
enum { kRead = 1, kReadWrite = 2, kReadOnlyFile = 4 };
enum { kToolNormal = 1, kToolFlyout = 2, kToolText = 3, kToolSeparator = 4 };
enum { kImageUninitialized = -1, kImageBitmap = 1, kImageTiff = 8 };

struct AcTcImage
{
    int type = kImageUninitialized;
    int saveType = kImageUninitialized;
    void* bitmap = nullptr;
};

struct AcTcImageList
{
    struct Entry
    {
        AcTcImage* light;
        AcTcImage* dark;
    };
    std::vector<Entry> entries;
    int options = 0;
};

struct AcTcCatalogSet;

struct AcTcCatalogItem
{
    int type = 0;
    Guid id {};
    int access = kReadWrite;
    int options = 0;
    bool refresh = false, autoRefresh = false, modified = false, linkLoaded = false;
    std::string dir;                            // the folder of the file the item was read from
    std::string link, image, overlayFile;       // file names beside it
    std::vector<std::string> products;
    AcTcCatalogItem* parent = nullptr;
    std::vector<AcTcCatalogItem*> children;
    AcTcCatalogSet* set = nullptr;              // the set that holds a top-level item
    Guid stock {};                              // a tool's stock tool
    int toolType = kToolNormal;
    bool flyout = false;
    AcTcCatalogItem* shapePackage = nullptr;
    AcTcCatalogItem* currentShape = nullptr;
    AcTcImageList images;
    AcTcImage overlay;
};

struct AcTcScheme;

struct AcTcCatalogSet
{
    int type = 0;
    AcTcScheme* owner = nullptr;
    bool loaded = false;
    std::vector<AcTcCatalogItem*> items;
};

// A scheme's folder holds its three catalog sets; the manager keeps its own three the same way.
struct AcTcScheme
{
    std::string name, dir;
    AcTcCatalogSet sets[3];
    AcTcScheme();
    AcTcCatalogSet* set(int type);
};

struct AcTcManager
{
    AcTcScheme own;
    std::vector<AcTcScheme*> schemes;
    std::map<std::string, AcTcScheme*> known;
    bool schemesRead = false;
};

// Reads a catalog file of the folder; a missing file gives an empty list when missingIsEmpty.
bool readCatalogFile(const std::string& dir, const std::string& name, bool loadLinks,
                     std::vector<AcTcCatalogItem*>& items, bool missingIsEmpty);
bool writeCatalogFile(const std::string& path, const std::vector<AcTcCatalogItem*>& items, unsigned saveFlags);
// Reads the item's link file into its children.
bool loadLink(AcTcCatalogItem* item);
// The loaded sets of the manager and its schemes.
std::vector<AcTcCatalogSet*> loadedSets();
// The scheme that holds the set, or NULL for the manager's own sets.
AcTcScheme* schemeOf(AcTcCatalogSet* set);
