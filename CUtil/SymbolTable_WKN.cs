/*
 * Maps six-digit WKN strings to short exchange symbols and back, using two ArrayLists filled side
 * by side by the constructor. The entry at index i of one list pairs with the entry at index i of
 * the other. Both lookups scan from index 0 and return the partner at the first matching index, so
 * list order decides the answer when a key repeats. A miss yields string.Empty rather than null.
 * The table is fixed once construction ends, and only the symbols list is reachable from outside,
 * through the Symbols property.
 */
using System.Collections;

namespace CUtil
{
    /// <summary>
    /// A symbol table belonging to a stock trade dat file parser.
    /// </summary>
    public class SymbolTable_WKN
    {
        /// <summary>
        /// List of wkns.
        /// </summary>
        private ArrayList wkns;

        /// <summary>
        /// List of symbols corresponding to the wkns.
        /// </summary>
        private ArrayList symbols;

        /// <summary>
        /// Returns all symbols.
        /// </summary>
        public ArrayList Symbols
        {
            // Hands out the internal symbols list itself, not a copy. Adding, removing or
            // reordering entries through it shifts their pairing with the wkns list, which has no
            // public accessor.
            get
            {
                return symbols;
            }
        } // end property Symbols

        /// <summary>
        /// Fills our lists.
        /// </summary>
        public SymbolTable_WKN()
        {
            // Both lists start empty and grow only in this constructor. Each Add to wkns is
            // followed at once by an Add to symbols, which keeps the two counts equal and the
            // indexes matched.
            wkns = new ArrayList();
            symbols = new ArrayList();

            // fill symbol-wkn table with dax + mdax companies
            wkns.Add("500340");
            // Pairs with the WKN just added, both at index 0. A new entry must add exactly one
            // item to each list, or every later pair goes out of step.
            symbols.Add("ADS");

            wkns.Add("514000");
            symbols.Add("DBK");

            wkns.Add("555200");
            symbols.Add("DPW");

            wkns.Add("581005");
            symbols.Add("DB1");

            wkns.Add("515100");
            symbols.Add("BAS");

            wkns.Add("575200");
            symbols.Add("BAY");

            wkns.Add("519000");
            symbols.Add("BMW");

            wkns.Add("555750");
            symbols.Add("DTE");

            // This entry and the later one both map 623100 to IFX.
            wkns.Add("623100");
            symbols.Add("IFX");

            wkns.Add("703712");
            symbols.Add("RWE");

            wkns.Add("710000");
            symbols.Add("DCX");

            wkns.Add("716460");
            symbols.Add("SAP");

            wkns.Add("717200");
            symbols.Add("SCH");

            wkns.Add("723610");
            symbols.Add("SIE");

            wkns.Add("823212");
            symbols.Add("LHA");

            wkns.Add("766400");
            symbols.Add("VOW");

            wkns.Add("840400");
            symbols.Add("ALV");

            wkns.Add("543900");
            symbols.Add("CON");

            wkns.Add("578580");
            symbols.Add("FRE");

            wkns.Add("593700");
            symbols.Add("MAN");

            wkns.Add("604843");
            symbols.Add("HEN");

            // A key that repeats adds a second pair at a later index. Both lookups stop at the
            // first hit, so for this key and this symbol the earlier pair is the one returned.
            wkns.Add("623100");
            symbols.Add("IFX");

            wkns.Add("648300");
            symbols.Add("LIN");

            wkns.Add("695200");
            symbols.Add("TUI");

            wkns.Add("725750");
            symbols.Add("MEO");

            wkns.Add("750000");
            symbols.Add("TKA");

            wkns.Add("760080");
            symbols.Add("ALT");

            wkns.Add("761440");
            symbols.Add("EOA");

            wkns.Add("802200");
            symbols.Add("HVM");

            wkns.Add("803200");
            symbols.Add("CBK");

            wkns.Add("843002");
            symbols.Add("MUV2");

            wkns.Add("846900");
            symbols.Add("DAX");

            wkns.Add("507210");
            symbols.Add("BZL");

            wkns.Add("508590");
            symbols.Add("AWD");

            wkns.Add("520000");
            symbols.Add("BEI");

            wkns.Add("524553");
            symbols.Add("BOS3");

            wkns.Add("527800");
            symbols.Add("BUD");

            wkns.Add("540811");
            symbols.Add("ARL");

            wkns.Add("540888");
            symbols.Add("LEO");

            wkns.Add("542190");
            symbols.Add("DGX");

            wkns.Add("547160");
            symbols.Add("TNH");

            wkns.Add("559103");
            symbols.Add("DYK3");

            wkns.Add("575300");
            symbols.Add("CZZ");

            wkns.Add("577330");
            symbols.Add("FRA");

            wkns.Add("585800");
            symbols.Add("CLS");

            wkns.Add("590900");
            symbols.Add("GBF");

            wkns.Add("604700");
            symbols.Add("HEI");

            wkns.Add("607000");
            symbols.Add("HOT");

            wkns.Add("609900");
            symbols.Add("DOU");

            wkns.Add("620200");
            symbols.Add("SZG");

            wkns.Add("620440");
            symbols.Add("IWK");

            wkns.Add("620570");
            symbols.Add("IVG");

            wkns.Add("627500");
            symbols.Add("KAR");

            wkns.Add("633503");
            symbols.Add("KRN3");

            wkns.Add("659990");
            symbols.Add("MRK");

            wkns.Add("660200");
            symbols.Add("MGT");

            wkns.Add("660500");
            symbols.Add("MDN");

            wkns.Add("676650");
            symbols.Add("NDA");

            wkns.Add("696960");
            symbols.Add("PUM");

            wkns.Add("703003");
            symbols.Add("RHM3");

            wkns.Add("704233");
            symbols.Add("RHK3");

            wkns.Add("716200");
            symbols.Add("SDF");

            wkns.Add("719350");
            symbols.Add("SKB");

            wkns.Add("722190");
            symbols.Add("SRZ");

            wkns.Add("723530");
            symbols.Add("SGL");

            wkns.Add("725180");
            symbols.Add("SAZ");

            wkns.Add("729700");
            symbols.Add("SZU");

            wkns.Add("731400");
            symbols.Add("HDD");

            wkns.Add("765818");
            symbols.Add("DEP");

            wkns.Add("766710");
            symbols.Add("VOS");

            wkns.Add("776563");
            symbols.Add("WAD3");

            wkns.Add("777117");
            symbols.Add("PSM");

            wkns.Add("780100");
            symbols.Add("WCM");

            wkns.Add("780600");
            symbols.Add("ZPF");

            wkns.Add("806330");
            symbols.Add("IKB");

            wkns.Add("840002");
            symbols.Add("AMB2");

            wkns.Add("840221");
            symbols.Add("HNR1");

            wkns.Add("846741");
            symbols.Add("MDAX");

            wkns.Add("916980");
            symbols.Add("TPL");

            wkns.Add("931705");
            symbols.Add("TGH");

            wkns.Add("938914");
            symbols.Add("EAD");

            wkns.Add("501111");
            symbols.Add("SSI");

            wkns.Add("502090");
            symbols.Add("MDG");

            wkns.Add("504350");
            symbols.Add("LIO");

            wkns.Add("506150");
            symbols.Add("XOS");

            wkns.Add("506620");
            symbols.Add("AIX");

            wkns.Add("508903");
            symbols.Add("EIE3");

            wkns.Add("512800");
            symbols.Add("EPC");

            wkns.Add("513010");
            symbols.Add("FJH");

            wkns.Add("514180");
            symbols.Add("WDO");

            wkns.Add("529650");
            symbols.Add("WE2");

            wkns.Add("555063");
            symbols.Add("DRW3");

            wkns.Add("555770");
            symbols.Add("TOI");

            wkns.Add("566480");
            symbols.Add("EVT");

            wkns.Add("567710");
            symbols.Add("ELG");

            wkns.Add("585150");
            symbols.Add("GPC");

            wkns.Add("587357");
            symbols.Add("NDX");

            wkns.Add("605395");
            symbols.Add("KBC");

            wkns.Add("617703");
            symbols.Add("RPW");

            wkns.Add("622910");
            symbols.Add("JEN");

            wkns.Add("625700");
            symbols.Add("IDS");

            wkns.Add("662240");
            symbols.Add("MOB");

            wkns.Add("691032");
            symbols.Add("PNE2");

            wkns.Add("691660");
            symbols.Add("PFV");

            wkns.Add("720327");
            symbols.Add("TDXP");

            wkns.Add("723890");
            symbols.Add("SNG");

            wkns.Add("888509");
            symbols.Add("BBZ");

            wkns.Add("901626");
            symbols.Add("QIA");

            wkns.Add("909247");
            symbols.Add("SMY");

            wkns.Add("910354");
            symbols.Add("MNSN");

            wkns.Add("922230");
            symbols.Add("AUS");

            wkns.Add("578563");
            symbols.Add("FRE3");

            // Last pair in the table. New pairs can be appended after it; order only matters where
            // a key or symbol repeats, since lookups return the first match.
            wkns.Add("330400");
            symbols.Add("SOW");

        } // end constructor SymbolTable_WKN

        /// <summary>
        /// Returns a symbol for the specified WKN - or empty string, if no symbol exists.
        /// </summary>
        /// <param name="wkn">WKN.</param>
        /// <returns></returns>
        public string GetSymbolForWKN(int wkn)
        {
            // wkn.ToString() gives unpadded digits. A negative or zero wkn never matches. When
            // nothing matches, the result is string.Empty, never null.
            for (int i = 0; i < wkns.Count; i++)
            {
                // The constructor stores only strings in wkns and nothing else can reach that
                // list, so this cast yields the stored text. The == that follows is exact,
                // case-sensitive string equality.
                string symbol = wkns[i] as string;
                // The int is turned into text on each pass. Example: GetSymbolForWKN(716460)
                // compares against "716460", fails at indexes 0 to 10, matches index 11 and
                // returns "SAP". Every stored key is six digits with no leading zero, so only
                // arguments from 100000 to 999999 can match.
                if (symbol == wkn.ToString())
                {
                    // The same index is used in symbols because the two lists are built in step.
                    // For the key stored twice, the loop stops at the earlier pair.
                    return symbols[i] as string;
                } // end if
            } // end for

            // nothing found
            return string.Empty;

        } // end function GetSymbolForWKN

        /// <summary>
        /// Returns the wkn for the specified symbol.
        /// </summary>
        /// <param name="symbol">Symbol.</param>
        /// <returns></returns>
        public string GetWKNForSymbol(string symbol)
        {
            // Walks the symbols list rather than wkns, the mirror image of GetSymbolForWKN,
            // returning the WKN text found at the same index.
            for (int i = 0; i < symbols.Count; i++)
            {
                string tempSymbol = symbols[i] as string;
                // Matching is case-sensitive, so "sap" finds nothing and yields string.Empty while
                // "SAP" finds index 11. A null argument matches none of the entries the
                // constructor adds, so it also yields string.Empty.
                if (tempSymbol == symbol)
                {
                    // Returns the stored text unchanged, so a hit is a string such as "843002" for
                    // "MUV2", even though GetSymbolForWKN takes its key as an int.
                    return wkns[i] as string;
                } // end if
            } // end for
            // nothing found
            return string.Empty;

        } // end function GetWKNForSymbol

    } // end class SymbolTable_WKN

} // end namespace CUtil
