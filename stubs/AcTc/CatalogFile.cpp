// Stand-in for the native tool-catalog library: IDs and the plain text catalog file format.
#include "AcTc.h"
#include <cctype>
#include <cstdio>
#include <cstring>
#include <fstream>
#include <random>
#include <sstream>

bool operator==(const Guid& a, const Guid& b)
{
    return std::memcmp(&a, &b, sizeof(Guid)) == 0;
}

bool parseGuid(const std::string& text, Guid& id)
{
    if (text.size() != 36)
        return false;
    for (size_t i = 0; i < text.size(); i++)
    {
        bool dash = i == 8 || i == 13 || i == 18 || i == 23;
        if (dash ? text[i] != '-' : !std::isxdigit((unsigned char)text[i]))
            return false;
    }
    unsigned d[11];
    std::sscanf(text.c_str(), "%8x-%4x-%4x-%2x%2x-%2x%2x%2x%2x%2x%2x",
                &d[0], &d[1], &d[2], &d[3], &d[4], &d[5], &d[6], &d[7], &d[8], &d[9], &d[10]);
    id.data1 = d[0];
    id.data2 = (uint16_t)d[1];
    id.data3 = (uint16_t)d[2];
    for (int i = 0; i < 8; i++)
        id.data4[i] = (uint8_t)d[3 + i];
    return true;
}

std::string formatGuid(const Guid& id)
{
    char text[37];
    std::snprintf(text, sizeof text, "%08x-%04x-%04x-%02x%02x-%02x%02x%02x%02x%02x%02x",
                  id.data1, id.data2, id.data3, id.data4[0], id.data4[1], id.data4[2],
                  id.data4[3], id.data4[4], id.data4[5], id.data4[6], id.data4[7]);
    return text;
}

Guid newGuid()
{
    static std::mt19937_64 random { std::random_device {}() };
    Guid id;
    uint64_t halves[2] = { random(), random() };
    std::memcpy(&id, halves, sizeof id);
    id.data3 = (uint16_t)((id.data3 & 0x0fff) | 0x4000);
    id.data4[0] = (uint8_t)((id.data4[0] & 0x3f) | 0x80);
    return id;
}

static const std::pair<int, const char*> kTypeNames[] = {
    { kCatalog, "catalog" }, { kCategory, "category" }, { kPackage, "package" },
    { kPalette, "palette" }, { kTool, "tool" }, { kStockTool, "stocktool" },
};

// Reads one item a line, two spaces of indent a level; a malformed line fails the whole file.
bool readCatalogFile(const std::string& dir, const std::string& name, bool loadLinks,
                     std::vector<AcTcCatalogItem*>& items, bool missingIsEmpty)
{
    std::ifstream in(dir + "/" + name);
    if (!in)
        return missingIsEmpty;
    std::vector<AcTcCatalogItem*> open;     // the last item read at each level
    std::string line;
    while (std::getline(in, line))
    {
        if (!line.empty() && line.back() == '\r')
            line.pop_back();
        size_t indent = line.find_first_not_of(' ');
        if (indent == std::string::npos || line[indent] == '#')
            continue;
        if (indent % 2 != 0 || indent / 2 > open.size())
            return false;
        std::istringstream words(line.substr(indent));
        std::string typeName, id, pair;
        words >> typeName >> id;
        AcTcCatalogItem* item = new AcTcCatalogItem();
        for (auto& known : kTypeNames)
            if (typeName == known.second)
                item->type = known.first;
        if (item->type == 0 || !parseGuid(id, item->id))
            return false;
        item->dir = dir;
        while (words >> pair)
        {
            size_t eq = pair.find('=');
            std::string key = pair.substr(0, eq), value = eq == std::string::npos ? "" : pair.substr(eq + 1);
            if (value.empty())
                return false;
            if (key == "access" && (value == "1" || value == "2" || value == "4"))
                item->access = value[0] - '0';
            else if (key == "link")
                item->link = value;
            else if (key == "stock" && parseGuid(value, item->stock))
                continue;
            else if (key == "products")
            {
                std::istringstream names(value);
                for (std::string product; std::getline(names, product, ';');)
                    item->products.push_back(product);
            }
            else if (key == "image")
                item->image = value;
            else if (key == "overlay")
                item->overlayFile = value;
            else
                return false;
        }
        if (loadLinks && !item->link.empty() && !loadLink(item))
            return false;
        open.resize(indent / 2);
        if (open.empty())
            items.push_back(item);
        else
        {
            item->parent = open.back();
            open.back()->children.push_back(item);
        }
        open.push_back(item);
    }
    return true;
}

bool loadLink(AcTcCatalogItem* item)
{
    std::vector<AcTcCatalogItem*> children;
    if (item->link.empty() || !readCatalogFile(item->dir, item->link, true, children, false))
        return false;
    for (AcTcCatalogItem* child : children)
        child->parent = item;
    item->children = children;
    item->linkLoaded = true;
    return true;
}

static bool writeItem(std::ostream& out, AcTcCatalogItem* item, int level, unsigned saveFlags);

bool writeCatalogFile(const std::string& path, const std::vector<AcTcCatalogItem*>& items, unsigned saveFlags)
{
    std::ofstream out(path);
    bool ok = (bool)out;
    for (AcTcCatalogItem* item : items)
        ok = writeItem(out, item, 0, saveFlags) && ok;
    return ok && (bool)out;
}

// A link's children go back to its file, or inline when links are saved as embedded.
static bool writeItem(std::ostream& out, AcTcCatalogItem* item, int level, unsigned saveFlags)
{
    bool ok = true;
    if (!item->link.empty() && (saveFlags & kSaveLinksAsEmbedded))
    {
        ok = item->linkLoaded || loadLink(item);
        item->link.clear();
        item->linkLoaded = false;
    }
    out << std::string(level * 2, ' ');
    for (auto& known : kTypeNames)
        if (item->type == known.first)
            out << known.second;
    out << ' ' << formatGuid(item->id);
    if (item->access != kReadWrite)
        out << " access=" << item->access;
    if (!item->link.empty())
        out << " link=" << item->link;
    if (!(item->stock == Guid {}))
        out << " stock=" << formatGuid(item->stock);
    for (size_t i = 0; i < item->products.size(); i++)
        out << (i == 0 ? " products=" : ";") << item->products[i];
    if (!item->image.empty())
        out << " image=" << item->image;
    if (!item->overlayFile.empty())
        out << " overlay=" << item->overlayFile;
    out << '\n';
    if (item->link.empty())
    {
        for (AcTcCatalogItem* child : item->children)
            ok = writeItem(out, child, level + 1, saveFlags) && ok;
    }
    else if (item->linkLoaded)
        ok = writeCatalogFile(item->dir + "/" + item->link, item->children, saveFlags) && ok;
    item->modified = false;
    return ok;
}
