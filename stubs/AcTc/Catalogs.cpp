// Stand-in for the native tool-catalog library: the manager, its schemes and their catalog sets,
// loaded from and saved to the folder that ACTC_ROOT names.
#include "AcTc.h"
#include <algorithm>
#include <cstdlib>
#include <filesystem>

static AcTcManager g_manager;
static int g_settings = 0;
static const char* const kSetFiles[] = { "catalogs.txt", "stocktools.txt", "shapes.txt" };

AcTcScheme::AcTcScheme()
{
    for (int i = 0; i < 3; i++)
    {
        sets[i].type = 1 << i;
        sets[i].owner = this;
    }
}

AcTcCatalogSet* AcTcScheme::set(int type)
{
    return type == kCatalogSet ? &sets[0] : type == kStockToolSet ? &sets[1] : type == kShapeSet ? &sets[2] : nullptr;
}

AcTcScheme* schemeOf(AcTcCatalogSet* set)
{
    return set == nullptr || set->owner == &g_manager.own ? nullptr : set->owner;
}

std::vector<AcTcCatalogSet*> loadedSets()
{
    std::vector<AcTcScheme*> owners = g_manager.schemes;
    owners.push_back(&g_manager.own);
    std::vector<AcTcCatalogSet*> sets;
    for (AcTcScheme* owner : owners)
        for (AcTcCatalogSet& set : owner->sets)
            if (set.loaded)
                sets.push_back(&set);
    return sets;
}

// Each folder under ACTC_ROOT is a scheme; a folder read before keeps its scheme.
static void readSchemes(AcTcManager* mgr)
{
    mgr->schemesRead = true;
    mgr->schemes.clear();
    const char* root = std::getenv("ACTC_ROOT");
    if (root == nullptr)
        return;
    std::vector<std::string> names;
    std::error_code error;
    for (auto& entry : std::filesystem::directory_iterator(root, error))
        if (entry.is_directory())
            names.push_back(entry.path().filename().string());
    std::sort(names.begin(), names.end());
    for (const std::string& name : names)
    {
        std::string dir = std::string(root) + "/" + name;
        AcTcScheme*& scheme = mgr->known[dir];
        if (scheme == nullptr)
        {
            scheme = new AcTcScheme();
            scheme->name = name;
            scheme->dir = dir;
        }
        mgr->schemes.push_back(scheme);
    }
}

static std::vector<AcTcScheme*>* schemesOf(AcTcManager* mgr)
{
    if (mgr == nullptr)
        return nullptr;
    if (!mgr->schemesRead)
        readSchemes(mgr);
    return &mgr->schemes;
}

static void clearSet(AcTcCatalogSet* set)
{
    for (AcTcCatalogItem* item : set->items)
        item->set = nullptr;
    set->items.clear();
}

static int loadSet(AcTcCatalogSet* set, unsigned loadFlags)
{
    if (set == nullptr || set->owner->dir.empty())
        return 0;
    if (set->type == kShapeSet && !set->owner->set(kStockToolSet)->loaded)
        return 0;
    std::vector<AcTcCatalogItem*> items;
    if (!readCatalogFile(set->owner->dir, kSetFiles[set - set->owner->sets], loadFlags & kLoadLinks, items, true))
        return 0;
    if (g_settings & 1)
        for (AcTcCatalogSet* other : loadedSets())
            for (AcTcCatalogItem* loaded : other->items)
                for (AcTcCatalogItem* item : items)
                    if (other != set && loaded->id == item->id)
                        item->access = kRead;
    clearSet(set);
    set->items = items;
    for (AcTcCatalogItem* item : items)
        item->set = set;
    set->loaded = true;
    return 1;
}

static int unloadSet(AcTcCatalogSet* set)
{
    if (set == nullptr)
        return 0;
    clearSet(set);
    set->loaded = false;
    return 1;
}

static int saveSet(AcTcCatalogSet* set, unsigned saveFlags)
{
    if (set == nullptr || !set->loaded)
        return 0;
    return writeCatalogFile(set->owner->dir + "/" + kSetFiles[set - set->owner->sets], set->items, saveFlags);
}

// Stock tool catalogs go first, so that shape catalogs may load in the same call.
static int loadSets(AcTcScheme* owner, unsigned types, unsigned loadFlags)
{
    for (int type : { kStockToolSet, kCatalogSet, kShapeSet })
        if ((types & type) && !loadSet(owner->set(type), loadFlags))
            return 0;
    return 1;
}

static int unloadSets(AcTcScheme* owner, unsigned types)
{
    for (int type : { kStockToolSet, kCatalogSet, kShapeSet })
        if ((types & type) && !unloadSet(owner->set(type)))
            return 0;
    return 1;
}

static int saveSets(AcTcScheme* owner, unsigned types, unsigned saveFlags)
{
    int ok = 1;
    for (int type : { kStockToolSet, kCatalogSet, kShapeSet })
        if (types & type)
            ok = saveSet(owner->set(type), saveFlags) && ok;
    return ok;
}

static int addToSet(AcTcCatalogSet* set, AcTcCatalogItem* item)
{
    if (set == nullptr || item == nullptr || std::count(set->items.begin(), set->items.end(), item))
        return 0;
    set->items.push_back(item);
    item->set = set;
    return 1;
}

static int deleteFromSet(AcTcCatalogSet* set, int index)
{
    if (set == nullptr || index < 0 || index >= (int)set->items.size())
        return 0;
    set->items[index]->set = nullptr;
    set->items.erase(set->items.begin() + index);
    return 1;
}

static int countOf(AcTcCatalogSet* set)
{
    return set == nullptr ? 0 : (int)set->items.size();
}

static AcTcCatalogItem* itemAt(AcTcCatalogSet* set, int index)
{
    return set == nullptr || index < 0 || index >= (int)set->items.size() ? nullptr : set->items[index];
}

static AcTcCatalogSet* managerSet(AcTcManager* mgr, int type)
{
    return mgr == nullptr ? nullptr : mgr->own.set(type);
}

// The manager.
ACTC_API AcTcManager* AcTcGetManager()
{
    return &g_manager;
}

ACTC_API int acTcLoadCatalogsEx(AcTcManager* mgr, unsigned types, unsigned loadFlags)
{
    const char* root = std::getenv("ACTC_ROOT");
    if (mgr == nullptr || root == nullptr)
        return 0;
    mgr->own.dir = root;
    readSchemes(mgr);
    return loadSets(&mgr->own, types, loadFlags);
}

ACTC_API int acTcUnloadCatalogs(AcTcManager* mgr, unsigned types)
{
    return mgr == nullptr ? 0 : unloadSets(&mgr->own, types);
}

ACTC_API int acTcSaveCatalogsEx(AcTcManager* mgr, unsigned types, unsigned saveFlags)
{
    return mgr == nullptr ? 0 : saveSets(&mgr->own, types, saveFlags);
}

ACTC_API int AcTcManager_GetNumCatalogs(AcTcManager* mgr) { return countOf(managerSet(mgr, kCatalogSet)); }
ACTC_API AcTcCatalogItem* AcTcManager_GetCatalog(AcTcManager* mgr, int index) { return itemAt(managerSet(mgr, kCatalogSet), index); }
ACTC_API int AcTcManager_RegisterCatalog(AcTcManager* mgr, AcTcCatalogItem* item) { return addToSet(managerSet(mgr, kCatalogSet), item); }
ACTC_API int AcTcManager_GetNumStockCatalogs(AcTcManager* mgr) { return countOf(managerSet(mgr, kStockToolSet)); }
ACTC_API AcTcCatalogItem* AcTcManager_GetStockCatalog(AcTcManager* mgr, int index) { return itemAt(managerSet(mgr, kStockToolSet), index); }
ACTC_API int AcTcManager_RegisterStockCatalog(AcTcManager* mgr, AcTcCatalogItem* item) { return addToSet(managerSet(mgr, kStockToolSet), item); }
ACTC_API int AcTcManager_DeleteStockCatalog(AcTcManager* mgr, int index) { return deleteFromSet(managerSet(mgr, kStockToolSet), index); }
ACTC_API AcTcCatalogItem* acTcGetShapeCatalog(AcTcManager* mgr) { return itemAt(managerSet(mgr, kShapeSet), 0); }

// The manager's schemes.
ACTC_API int acTcSchemeGetCount(AcTcManager* mgr)
{
    auto schemes = schemesOf(mgr);
    return schemes == nullptr ? 0 : (int)schemes->size();
}

ACTC_API AcTcScheme* acTcSchemeItemGetAt(AcTcManager* mgr, int index)
{
    auto schemes = schemesOf(mgr);
    return schemes == nullptr || index < 0 || index >= (int)schemes->size() ? nullptr : (*schemes)[index];
}

ACTC_API AcTcScheme* acTcFindScheme(AcTcManager* mgr, const char* name)
{
    auto schemes = schemesOf(mgr);
    if (schemes != nullptr && name != nullptr)
        for (AcTcScheme* scheme : *schemes)
            if (scheme->name == name)
                return scheme;
    return nullptr;
}

ACTC_API int acTcRemoveScheme(AcTcManager* mgr, AcTcScheme* scheme)
{
    auto schemes = schemesOf(mgr);
    if (schemes == nullptr)
        return 0;
    auto found = std::find(schemes->begin(), schemes->end(), scheme);
    if (found == schemes->end())
        return 0;
    schemes->erase(found);
    return 1;
}

// A scheme.
ACTC_API AcTcCatalogSet* AcTcScheme_GetCatalogSet(AcTcScheme* scheme, unsigned type)
{
    return scheme == nullptr ? nullptr : scheme->set((int)type);
}

ACTC_API int AcTcScheme_LoadCatalogs(AcTcScheme* scheme) { return scheme == nullptr ? 0 : loadSets(scheme, 7, kLoadLinks); }
ACTC_API int AcTcScheme_LoadCatalogsWithFlags(AcTcScheme* scheme, unsigned types, unsigned loadFlags) { return scheme == nullptr ? 0 : loadSets(scheme, types, loadFlags); }
ACTC_API int AcTcScheme_UnloadCatalogs(AcTcScheme* scheme) { return scheme == nullptr ? 0 : unloadSets(scheme, 7); }
ACTC_API int AcTcScheme_UnloadCatalogsWithFlags(AcTcScheme* scheme, unsigned types) { return scheme == nullptr ? 0 : unloadSets(scheme, types); }
ACTC_API int AcTcScheme_SaveCatalogs(AcTcScheme* scheme) { return scheme == nullptr ? 0 : saveSets(scheme, 7, kSaveLinksAsLinks); }
ACTC_API int AcTcScheme_SaveCatalogsWithFlags(AcTcScheme* scheme, unsigned types, unsigned saveFlags) { return scheme == nullptr ? 0 : saveSets(scheme, types, saveFlags); }

// A catalog set.
ACTC_API AcTcScheme* acTcCatalogSetGetScheme(AcTcCatalogSet* set) { return schemeOf(set); }
ACTC_API int AcTcCatalogSet_GetNumCatalogs(AcTcCatalogSet* set) { return countOf(set); }
ACTC_API AcTcCatalogItem* AcTcCatalogSet_GetCatalog(AcTcCatalogSet* set, int index) { return itemAt(set, index); }
ACTC_API int AcTcCatalogSet_AddCatalog(AcTcCatalogSet* set, AcTcCatalogItem* item) { return addToSet(set, item); }
ACTC_API int AcTcCatalogSet_DeleteCatalog(AcTcCatalogSet* set, int index) { return deleteFromSet(set, index); }
ACTC_API int acTcLoadCatalogSet(AcTcCatalogSet* set) { return loadSet(set, kLoadLinks); }
ACTC_API int acTcLoadCatalogSetEx(AcTcCatalogSet* set, unsigned loadFlags) { return loadSet(set, loadFlags); }
ACTC_API int acTcUnloadCatalogSet(AcTcCatalogSet* set) { return unloadSet(set); }
ACTC_API int acTcSaveCatalogSet(AcTcCatalogSet* set) { return saveSet(set, kSaveLinksAsLinks); }
ACTC_API int acTcSaveCatalogSetEx(AcTcCatalogSet* set, unsigned saveFlags) { return saveSet(set, saveFlags); }

// Host settings.
ACTC_API int AcTcSetSettings(int setting)
{
    g_settings = setting;
    return 1;
}

ACTC_API int AcTcSetHostInfo(int majorVersion, int minorVersion, int buildEnvironment)
{
    return majorVersion >= 0 && minorVersion >= 0;
}
