// Client side of C1TabStrip and C1MultiPage: a click on a tab selects it and shows the page
// view of the same index in the linked multipage.
function C1TabStrip_init(id, multiPageId) {
	var strip = document.getElementById(id);
	var tabs = strip.getElementsByClassName('C1Tab');
	for (var i = 0; i < tabs.length; i++) {
		tabs[i].onclick = (function (idx) {
			return function () { C1TabStrip_select(id, multiPageId, idx); };
		})(i);
	}
}

function C1TabStrip_select(id, multiPageId, idx) {
	var tabs = document.getElementById(id).getElementsByClassName('C1Tab');
	for (var i = 0; i < tabs.length; i++)
		tabs[i].className = 'C1Tab' + (i == idx ? ' C1Selected' : '');
	var mp = document.getElementById(multiPageId);
	if (mp) C1MultiPage_select(mp, idx);
}

function C1MultiPage_select(mp, idx) {
	var n = 0;
	for (var i = 0; i < mp.children.length; i++) {
		var view = mp.children[i];
		if (!/\bC1PageView\b/.test(view.className)) continue;
		var show = n++ == idx;
		view.style.display = show ? '' : 'none';
		if (show && mp.getAttribute('data-animation') == 'SlideDown') {
			view.className = view.className.replace(/ C1SlideDown/g, '');
			void view.offsetWidth;
			view.className += ' C1SlideDown';
		}
	}
}
