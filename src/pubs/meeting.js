// Shared page script: the framed pop-up (ShowIframe/ClosePop) and field suggestions (googleComplete).
function ShowIframe(title, url, w, h) {
    ClosePop();
    var pop = document.createElement('div');
    pop.id = 'popWin';
    pop.style.cssText = 'position:absolute;left:40px;top:30px;z-index:1000;background:#fff;border:1px solid #369;width:' + w + 'px';
    pop.innerHTML = '<div style="background:#369;color:#fff;padding:2px 4px"><span></span>'
        + '<a href="#" onclick="ClosePop();return false;" style="float:right;color:#fff">X</a></div>'
        + '<iframe frameborder="0" style="width:100%;height:' + h + 'px"></iframe>';
    pop.getElementsByTagName('span')[0].appendChild(document.createTextNode(title));
    pop.getElementsByTagName('iframe')[0].src = url;
    document.body.appendChild(pop);
}

function ClosePop() {
    var doc = document.getElementById('popWin') || window.parent === window ? document : window.parent.document;
    var pop = doc.getElementById('popWin');
    if (pop) pop.parentNode.removeChild(pop);
}

// Sends the listed fields' values to the suggestion handler and shows the list under the first
// field; choosing a row fills the listed fields, in order, from its cells.
function googleComplete(query, fields, w, h, fill) {
    var names = fields.split(',');
    var box = document.getElementById(names[0]);
    var url = '/Query/myGoogle.ashx?idGoogle=g_' + (query || names[0]);
    for (var i = 0; i < names.length; i++) {
        var f = document.getElementById(names[i]);
        if (f) url += '&' + names[i] + '=' + encodeURIComponent(f.value);
    }
    var req = new XMLHttpRequest();
    req.open('GET', url, true);
    req.onload = function () {
        var list = document.getElementById('googleList');
        if (!list) {
            list = document.createElement('div');
            list.id = 'googleList';
            list.style.cssText = 'position:absolute;z-index:1001;overflow:auto;background:#fff;border:1px solid #999;font-size:12px;cursor:pointer';
            document.body.appendChild(list);
        }
        var r = box.getBoundingClientRect();
        list.style.left = (r.left + window.pageXOffset) + 'px';
        list.style.top = (r.bottom + window.pageYOffset) + 'px';
        list.style.width = w + 'px';
        list.style.maxHeight = h + 'px';
        list.innerHTML = req.responseText;
        list.style.display = 'block';
        var rows = list.getElementsByTagName('tr');
        for (var j = 1; j < rows.length; j++) {
            rows[j].onclick = function () {
                if (fill) {
                    var cells = this.getElementsByTagName('td');
                    for (var k = 0; k < names.length && k < cells.length; k++) {
                        var t = document.getElementById(names[k]);
                        if (t) t.value = cells[k].textContent;
                    }
                }
                list.style.display = 'none';
            };
        }
    };
    req.send();
}
