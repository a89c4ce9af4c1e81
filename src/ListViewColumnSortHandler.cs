using System.Windows.Forms;
using System.Collections;

class ListViewColumnSorter : IComparer {
    int ColumnToSort;
    SortOrder OrderOfSort;
    CaseInsensitiveComparer ObjectCompare;
    ListView m_oParentListView;

    /// <summary>
    /// Starts at column 0 with SortOrder.None, so Compare treats every pair of items as equal until
    /// Order is set.
    /// </summary>
    public ListViewColumnSorter(ListView oParentListView) {
        // === Inicialitzacions per defecte ===
        ColumnToSort = 0;
        OrderOfSort = SortOrder.None;
        ObjectCompare = new CaseInsensitiveComparer();
        m_oParentListView = oParentListView;
    }
    /// <summary>
    /// Both arguments must be ListViewItem or the cast throws, and each needs a subitem at
    /// SortColumn. Texts compare case-insensitively as strings, so "10" sorts before "9".
    /// </summary>
    public int Compare(object x, object y) {
        int iCompareResult;
        ListViewItem oListviewX; ListViewItem oListviewY;

        oListviewX = (ListViewItem)x;
        oListviewY = (ListViewItem)y;

        // Compara els dos elements
        iCompareResult = ObjectCompare.Compare(oListviewX.SubItems[ColumnToSort].Text, oListviewY.SubItems[ColumnToSort].Text);


        if (OrderOfSort == SortOrder.Ascending) {
            // El resultat del Compare és el mateix que cal retornar perquè funcioni correctament la ordenació
            return iCompareResult;
        } else if (OrderOfSort == SortOrder.Descending) {
            // Cal invertir el resultat del Compare perquè funcioni
            return (-iCompareResult);
        } else {
            // El resultat és 0 si no cal ordenar res, perquè compari dos elements que són iguals
            return 0;
        }


    }
    public int SortColumn {     // Especifica la columna a la qual s'ha ordenat
        get {
            return ColumnToSort;
        }
        set {
            ColumnToSort = value;
        }
    }
    public SortOrder Order {        // Especifica l'ordre d'ordenació en què s'ha de realitzar
        get {
            return OrderOfSort;
        }
        set {
            OrderOfSort = value;
        }
    }
    /// <summary>
    /// A user click on the sorted column only turns Ascending into Descending; any other repeat
    /// gives Ascending unless forced. Clicks on column 2 give Ascending, Descending, Ascending.
    /// </summary>
    public void SortByColumn(int iColumn, bool bForceSortDescending, bool bOnUserClick) {
        if (iColumn == SortColumn) {
            // Si l'usuari torna a ordenar per la mateixa columna ascendent, s'ordena de manera descendent
            if (bOnUserClick && Order == SortOrder.Ascending) {
                Order = SortOrder.Descending;
            } else {
                if (bForceSortDescending) {
                    Order = SortOrder.Descending;
                } else {
                    Order = SortOrder.Ascending;
                }
            }
        } else {
            // S'ordena per una nova columna
            SortColumn = iColumn;
            if (bForceSortDescending) {
                Order = SortOrder.Descending;
            } else {
                Order = SortOrder.Ascending;
            }
        }

        // Realitza l'ordenació dels elements
        m_oParentListView.Sort();
    }
}
