/*
 * Renders a fixed-size banner of tilted, staggered rows of image tiles, building each tile's
 * source from a list of numeric ids. OnInitialized shuffles that list once per component instance.
 * BuildRenderTree then asks RandomImage for one URL per tile, and RandomImage walks the shuffled
 * list in order through a shared counter. Tiles in one render therefore differ until the list
 * wraps. The counter is never reset, so a later render carries on from where the previous one
 * stopped instead of repeating the same tiles.
 */
using Pelratia.Client.Layouts;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Pelratia.Client.Pages
{
    [Authorize]
    [AllowAnonymous]
    [Layout(typeof(RootLayout))]
    public class BannerPage : ComponentBase
    {
        [Inject] private ThemeSwitcher themeSwitcher { get; set; }
        [Inject] INotificationService notification { get; set; }

        /// <summary>
        /// Position in the shuffled id list. It only grows, and RandomImage reduces it modulo the
        /// list length, so after the last id it wraps back to the first.
        /// </summary>
        int count = 0;

        [Parameter]
        public String s {  get; set; }


        /// <summary>
        /// Ids fed to MIdEncoder.Encode to form each tile's image address. OnInitialized replaces
        /// this array with a shuffled copy, so the order written here does not decide the display
        /// order.
        /// </summary>
        int[] images =
        {
            16, 290, 424, 30, 18, 394, 45, 44, 1275, 86, 96, 37, 257, 1, 50, 152, 197, 3, 562, 616, 584, 34, 586, 25, 367, 300, 2058, 70, 113, 893, 465, 20, 330, 55, 418, 238, 443, 1400, 515, 293, 615, 132, 1561, 1399, 619, 225, 421, 333, 1362, 41, 13, 10, 324, 537, 337, 371, 39, 381, 188, 33, 227, 294, 178, 2, 1365, 403, 321, 193, 1470, 529, 445, 1514, 14, 397, 1488, 1923, 522, 11, 2326, 17, 1776, 2102, 38, 1366, 503, 2075, 489, 1449, 572, 384, 2306, 636, 556, 504, 59, 888, 383, 1145, 1453, 279, 115, 121, 1771, 2537, 386, 1720, 1437, 49, 542, 1385, 317, 58, 179, 1380, 239, 260, 151, 161, 169, 1486, 325, 832, 1442, 1375, 295, 1397, 200, 1391, 79, 85, 1369, 1483, 63, 1322, 130, 186, 552, 1036, 235, 569, 78, 1687, 2091, 2697, 9, 528, 388, 1370, 1392, 1849, 146, 1172, 2060, 1358, 1407, 492, 543, 380, 2693, 546, 42, 429, 2138, 1229, 436, 94, 437, 1166, 1863, 123, 2548, 464, 764, 2213, 255, 1610, 538, 1411, 298, 845, 1060, 376, 513, 129, 1542, 488, 1379, 1435, 2323, 2085, 1701, 234, 2613, 125, 1767, 2617, 435, 114, 438, 2397, 1524, 2808, 453, 2393, 2401, 351, 455, 2221, 1357, 412, 487, 758, 2030, 282, 1355, 442, 277, 551, 505, 523, 2329, 119, 1552, 1410, 1807, 3110, 1373, 1988, 1344, 377, 681, 148, 65, 1461, 1559, 1876, 51, 391, 534, 32, 2286, 1513, 83, 2773, 609, 307, 889, 1510, 26, 520, 336, 1755, 1980, 612, 1644, 313, 803, 1663, 218, 270, 264, 925, 2553, 2562, 709, 155, 1749, 2252, 36, 968, 500, 1836, 359, 220, 24, 177, 247, 955, 1428, 1494, 1648, 1676, 171, 1933, 633, 2446, 54, 526, 3283, 1381, 1473, 1523, 2176, 2118, 278, 1738, 1088, 1452, 1372, 2534, 284, 93, 1600, 682, 57, 1996, 1115, 208, 1374, 1511, 2232, 2040, 1403, 1396, 3002, 672, 2296, 308, 2021, 2369, 72, 1729, 460, 1684, 182, 2222, 89, 1746, 1409, 1420, 2628, 2447, 535, 2293, 1520, 2413, 1546, 2563, 880, 372, 73, 2190, 1479, 319, 2571, 22, 184, 2239, 448, 1650, 216, 1361, 1404, 1590, 259, 2535, 1035, 2680, 2016, 2055, 1537, 2235, 1853, 675, 547, 1475, 484, 481, 1526, 2236, 105, 1626, 2379, 1615, 2692, 1940, 116, 1406, 2026, 328, 1148, 1603, 497, 233, 565, 527, 226, 1772, 365, 774, 1680, 402, 2227, 2349, 2366, 1826, 1459, 9309, 1730, 775, 1869, 2825, 2409, 2172, 1383, 2771, 346, 4273, 1564, 2185, 2194, 176, 404, 4412, 519, 219, 415, 2698, 2083, 67, 1125, 1493, 126, 3850, 2726, 2699, 2809, 3270, 593, 531, 198, 2830, 1710, 172, 136, 190, 2695, 3375, 427, 309, 10857, 1465, 1981, 3658, 2885, 2245, 1634, 1536, 2033, 1368, 2742, 1597, 118, 312, 1244, 82, 1382, 2764, 283, 2325, 2566, 425, 4260, 157, 2415, 246, 563, 559, 3419, 1914, 1602, 2364, 490, 2193, 587, 2177, 1090, 2328, 304, 1679, 2768, 1527, 2607, 353, 2434, 311, 139, 2242, 3287, 1696, 2188, 825, 507, 133, 1620, 1553, 2020, 3609, 1834, 237, 4222, 1611, 2527, 1870, 1773, 463, 12, 1918, 1724, 932, 753, 1402, 2361, 2281, 1390, 3183, 170, 256, 345, 2374, 1674, 1359, 287, 977, 69, 2295, 2421, 2416, 614, 2456, 5486, 1979, 1419, 2370, 2448, 861, 1762, 743, 3320, 4700, 271, 1426, 1892, 2554, 48, 3649, 1563, 2017, 1393, 3066, 2029, 4749, 8, 1560, 422, 2223, 2127, 131, 1395, 2796, 1774, 2384, 2696, 154, 850, 506, 396, 2129, 1432, 2559, 3071, 2445, 592, 1547, 3460, 8012, 1763, 1482, 375, 1874, 64, 710, 3530, 1431, 1550, 273, 763, 1538, 3617, 1631, 2212, 491, 2332, 363, 2256, 400, 1481, 249, 3583, 305, 3841, 181, 3023, 449, 1183, 2387, 3733, 2258, 292, 1539, 332, 2254, 2330, 1398, 2257, 140, 1908, 1501, 499, 1637, 1866, 3134, 2013, 99, 1544, 2905, 2979, 10835, 379, 2171, 2181, 1430, 2070, 3253, 1617, 322, 414, 2052, 2304, 2246, 607, 3294, 459, 1498, 2215, 2427, 100, 2752, 211, 475, 1937, 1905, 2294, 1628, 1525, 2191, 2454, 2760, 2183, 2355, 1754, 2195, 296, 1777, 1887, 2006, 1823, 2115, 3295, 213, 1768, 1356, 266, 1841, 525, 3512, 1808, 450, 97, 68, 555, 267, 1554, 204, 3514, 2658, 306, 1885, 2876, 222, 2211, 2371, 2543, 1394, 107, 2503, 4510, 3760, 135, 1334, 3759, 2688, 2175, 3389, 2814, 3605, 2087, 3744, 1253, 1904, 1405, 1469, 2249, 162, 2890, 84, 2359, 352, 617, 1443, 2561, 2289, 2591, 2276, 3005, 921, 2758, 3764, 2347, 1129, 2086, 134, 2391, 4486, 8584, 189, 1640, 2435, 420, 108, 1376, 585, 3712, 720, 482, 1962, 2402, 3494, 205, 2056, 558, 501, 620, 3598, 335, 110, 4184, 2663, 1377, 2428, 2419, 1669, 3942, 230, 1163, 2564, 1924, 1447, 358, 242, 27, 112, 2336, 174, 241, 1017, 1265, 1438, 31, 6528, 1415, 2785, 2738, 1623, 2311, 3724, 2622, 554, 209, 253, 1731, 2327, 2691, 2749, 229, 1456, 1656, 2303, 2373, 2576, 4200, 3068, 2781, 2408, 2986, 199, 19, 142, 8009, 6, 1448, 1583, 3228, 378, 4698, 1151, 2755, 4315, 4484, 498, 1888, 2662, 4267, 1316, 2220, 4553, 149, 5705, 192, 1673, 3206, 3445, 3102, 4890, 243, 173, 3573, 2690, 3427, 138, 3761, 5886, 1652, 6171, 639, 3612, 2488, 946, 1902, 1995, 285, 2154, 3995, 3502, 2602, 907, 2533, 3762, 2104, 320, 823, 3684, 2382, 2845, 4221, 2105, 2694, 2791, 4045, 3426, 280, 2818, 3216, 3629, 6111, 6059, 5, 2279, 430, 81, 2203, 3647, 2207, 4472, 2944, 2417, 1474, 4225, 66, 457, 724, 4789, 2031, 2337, 2310, 291, 4788, 248, 361, 2187, 2350, 2321, 5709, 40, 2244, 5775, 3430, 56, 4907, 2436, 797, 570, 318, 7, 3391, 1878, 4085, 3201, 4110, 360, 1983, 1219, 3991, 2745, 2250, 2741, 3303, 2526, 2733, 316, 3702, 4358, 3569, 1803, 4120, 164, 458, 5683, 2547, 744, 2940, 2700, 3539, 9934, 2639, 3515, 3087, 3640, 3185, 1726, 244, 561, 4, 6150, 1401, 2532, 1502, 342, 3599, 4129, 5720, 77, 3186, 1101, 15, 2389, 2103, 2708, 903, 1728, 2499, 2238, 3815, 2540, 2388, 5708, 1450, 2318, 2679, 1468, 4724, 160, 1968, 1683, 3523, 158, 5679, 2706, 1942, 390, 21, 892, 3966, 1094, 530, 1732, 3286, 2618, 2284, 2018
        };

        /// <summary>
        /// Runs once per instance before the first render, so every tile built afterwards draws
        /// from the same shuffled order.
        /// </summary>
        protected override void OnInitialized()
        {
            var rng = new Random();

            // OrderBy gives each element one random key and sorts by it, which yields a random
            // permutation of the same ids with none added or dropped.
            images = images.OrderBy(_ => rng.Next()).ToArray();
        }

        /// <summary>
        /// Returns the next tile's URL and advances count by one per call. One full render calls it
        /// 76 times: a leading tile on each of rows 0, 2, 4 and 6, plus 9 tiles on each of the 8
        /// rows. For example, on the first render count runs from 0 to 75, so the second render
        /// starts at index 76 of the shuffled list.
        /// </summary>
        public String RandomImage()
        {
            // The post-increment uses the id at the old count and then advances the counter. The
            // modulo keeps the index inside the array as count grows.
            var encodedId = MIdEncoder.Encode(images[count++ % images.Length], "CLOUD", 5, false);

            // The encoded id becomes the file name of a webp image under a fixed host path.
            return "https://images.example/h/" + encodedId + ".webp";
        }

        /// <summary>
        /// Builds the markup by hand. The sequence numbers are fixed per code position, so those
        /// inside the loops repeat on each iteration, as Blazor's diffing expects.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Fixes the banner at 1920 by 512 pixels and clips anything the rotated content pushes
            // outside it.
            builder.AddAttribute(1, "style", "overflow: hidden; width:1920px; height:512px;");
            builder.OpenElement(2, "div");
            // The -15 degree rotation tilts the rows. The negative top and left margins pull the
            // rotated block up and left so its corners leave no gaps inside the clipped area.
            builder.AddAttribute(3, "style", "transform: rotate(-15deg); margin-top:-220px; margin-left:-120px");
            builder.OpenElement(4, "div");

            for (int row = 0; row < 8; row++)
            {
                builder.OpenElement(5, "div");
                // nowrap keeps each row's tiles on one line even though 9 tiles of 256 pixels
                // (2304 in all) exceed the 1920-pixel width. The -6px margin draws neighbouring
                // rows closer together.
                builder.AddAttribute(6, "style", "display: inline-block; white-space: nowrap; overflow: visible; margin: -6px;");

                // Only even rows get a leading wider tile with left padding. This shifts their
                // tiles sideways relative to the odd rows and staggers the grid.
                if (row % 2 == 0)
                {
                    builder.OpenElement(7, "img");
                    builder.AddAttribute(8, "style", "height:128px; width:384px; padding-left:128px;");
                    builder.AddAttribute(9, "src", RandomImage());
                    builder.CloseElement();
                }

                for (int column = 0; column < 9; column++)
                {
                    builder.OpenElement(10, "img");
                    builder.AddAttribute(11, "style", "height:128px; width:256px;");
                    builder.AddAttribute(12, "src", RandomImage());
                    builder.CloseElement();
                }

                builder.CloseElement();
            }

            // These three closes match the inner container, the rotated div and the outer clipping
            // div, in reverse order of opening.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
