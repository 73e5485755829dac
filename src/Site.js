// Row highlight of the lists: light_bar(row, 'ovr' | 'out' | 'clk').
function light_bar(row, state) {
    if (state == 'out') { row.className = row.getAttribute('data-class') || row.className; return; }
    if (!row.getAttribute('data-class')) row.setAttribute('data-class', row.className);
    row.className = 'm_rig_' + state;
}
