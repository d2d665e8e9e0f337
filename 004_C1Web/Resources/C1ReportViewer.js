// Client side of C1ReportViewer: asks the page (C1ReportServiceHandler) for the document's
// status while it generates, fills the page placeholders with their images, pages and zooms,
// fills the outline tool's tree, runs the search tool and exports the document.
function C1ReportViewer(id, o) {
	var self = this;
	this.el = document.getElementById(id);
	this.o = o;
	this.key = o.status.documentKey;
	this.page = o.page || 0;
	this.loaded = {};
	this.pending = {};
	this.runs = {};
	this.setZoom(o.zoom, true);
	if (o.paged) this.el.className += ' C1PagedView';
	this.pane = this.q('.C1ReportPane');
	this.content = this.q('.C1ReportContent');
	this.statusLabel = this.q('.C1ReportWindow-StatusText');

	this.on('.C1FirstPage', 'click', function () { self.goToPage(0); });
	this.on('.C1PreviousPage', 'click', function () { self.goToPage(self.page - 1); });
	this.on('.C1NextPage', 'click', function () { self.goToPage(self.page + 1); });
	this.on('.C1LastPage', 'click', function () { self.goToPage(self.pageCount() - 1); });
	this.on('.C1PageInput', 'change', function () { self.goToPage(parseInt(this.value, 10) - 1); });
	this.on('.C1ZoomSelect', 'change', function () { self.setZoom(this.value); });
	this.on('.C1ExportButton', 'click', function () { self.exportDocument(); });
	this.on('.C1SearchButton', 'click', function () { self.search(); });
	this.on('.C1SearchInput', 'keydown', function (e) { if (e.keyCode == 13) { e.preventDefault(); self.search(); } });
	if (this.pane) this.pane.addEventListener('scroll', function () { self.onScroll(); });

	if (o.preloaded && o.preloaded.pages) this.showPages(o.preloaded);
	this.showStatus(o.status);
	this.setCurrent(this.page);
}

C1ReportViewer.prototype = {
	q: function (sel) { return this.el.querySelector(sel); },

	on: function (sel, name, fn) { var e = this.q(sel); if (e) e.addEventListener(name, fn); },

	request: function (command, args, done) {
		var url = this.o.url + '?' + this.o.param + '=' + command + '&key=' + encodeURIComponent(this.key || '');
		for (var n in args) url += '&' + n + '=' + encodeURIComponent(args[n]);
		var xhr = new XMLHttpRequest();
		var self = this;
		xhr.open('GET', url, true);
		xhr.onreadystatechange = function () {
			if (xhr.readyState != 4) return;
			if (xhr.status == 200) done.call(self, JSON.parse(xhr.responseText));
			else self.setStatusText('Service error ' + xhr.status);
		};
		xhr.send();
	},

	setStatusText: function (text) { if (this.statusLabel) this.statusLabel.textContent = text; },

	pageCount: function () { return this.status ? this.status.pageCount : 0; },

	// Size of a page at 100% zoom, from the status' page size ranges or its default size.
	baseSize: function (i) {
		var ranges = this.status.pageSizes || [];
		for (var r = 0; r < ranges.length; r++)
			if (i >= ranges[r].s && i <= ranges[r].e) return { w: ranges[r].w, h: ranges[r].h };
		return { w: this.status.w, h: this.status.h };
	},

	pageDiv: function (i) { return this.content ? this.content.querySelector('.C1Page' + i + '.C1Page') : null; },

	showStatus: function (ds) {
		var self = this;
		if (ds.error) { this.setStatusText(ds.error); if (!ds.documentKey) return; }
		this.status = ds;
		if (ds.documentKey) this.key = ds.documentKey;
		if (ds.cookie) this.cookie = ds.cookie;
		this.makePlaceholders();
		var changed = ds.changedPages || [];
		for (var i = 0; i < changed.length; i++) delete this.loaded[changed[i]];
		this.fillExportFormats(ds.exportFormats);
		var count = this.q('.C1PageCountLabel');
		if (count) count.textContent = 'of ' + ds.pageCount;
		if (!ds.error)
			this.setStatusText(ds.isGenerating ? 'Generating... ' + ds.percentComplete + '%' : ds.pageCount + ' pages');
		this.loadVisible();
		if (ds.isGenerating)
			setTimeout(function () { self.request('status', { cookie: self.cookie || '' }, self.showStatus); }, 700);
		else if (!this.outlineLoaded) {
			this.outlineLoaded = true;
			this.request('outline', {}, this.showOutline);
		}
	},

	makePlaceholders: function () {
		if (!this.content) return;
		for (var i = 0; i < this.pageCount(); i++) {
			var div = this.pageDiv(i);
			if (!div) {
				div = document.createElement('div');
				div.className = 'C1Page C1Page' + i + ' C1NotLoaded';
				var img = document.createElement('img');
				img.className = 'C1Image';
				div.appendChild(img);
				this.content.appendChild(div);
			}
			if (!this.loaded[i]) this.sizePage(div, i);
			div.className = div.className.replace(/ C1Current/g, '') + (i == this.page ? ' C1Current' : '');
		}
		this.fitZoom();
	},

	sizePage: function (div, i) {
		var s = this.baseSize(i);
		div.style.width = Math.round(s.w * this.zoom / 100) + 'px';
		div.style.height = Math.round(s.h * this.zoom / 100) + 'px';
	},

	// Pages in view (or the current page in the paged view) that have no image at this zoom.
	loadVisible: function () {
		if (!this.status || !this.key) return;
		var want = [], top = this.pane.scrollTop, bottom = top + this.pane.clientHeight;
		for (var i = 0; i < this.pageCount(); i++) {
			if (this.loaded[i] == this.zoom || this.pending[i] == this.zoom) continue;
			var div = this.pageDiv(i);
			var visible = this.o.paged ? i == this.page
				: div.offsetTop + div.offsetHeight >= top - 200 && div.offsetTop <= bottom + 200;
			if (visible) { want.push(i); this.pending[i] = this.zoom; }
		}
		if (want.length)
			this.request('pages', { dpi: this.o.dpi, zoom: this.zoom, pages: want.join(',') }, function (m) {
				for (var j = 0; j < want.length; j++) delete this.pending[want[j]];
				this.showPages(m);
				// pages not yet in the page store come back missing, also after generation ends: ask again
				if (!m.error && !this.status.isGenerating && want.some(function (i) { return !this.loaded[i]; }, this))
					setTimeout(this.loadVisible.bind(this), 700);
			});
	},

	showPages: function (m) {
		if (m.error) this.setStatusText(m.error);
		var pages = m.pages || [];
		for (var i = 0; i < pages.length; i++) {
			var p = pages[i], div = this.pageDiv(p.idx);
			if (!div || !p.imageUrl || (m.zoom && m.zoom != this.zoom)) continue;
			div.style.width = p.w + 'px';
			div.style.height = p.h + 'px';
			div.querySelector('.C1Image').src = p.imageUrl;
			this.showTexts(div, p.texts);
			div.className = div.className.replace(/ C1NotLoaded/g, '');
			this.loaded[p.idx] = m.zoom || this.zoom;
		}
	},

	// The page's text runs, placed word by word (p: x,y of each word, ix: where it starts).
	showTexts: function (div, texts) {
		var layer = div.querySelector('.C1TextLayer');
		if (layer) div.removeChild(layer);
		if (!texts) return;
		layer = document.createElement('div');
		layer.className = 'C1TextLayer';
		for (var i = 0; i < texts.length; i++) {
			var t = texts[i], ix = t.ix && t.ix.length ? t.ix : [0], p = t.p && t.p.length ? t.p : [t.x, t.y];
			for (var k = 0; k < ix.length; k++) {
				var span = document.createElement('span');
				span.textContent = t.text.substring(ix[k], k + 1 < ix.length ? ix[k + 1] : t.text.length);
				span.style.left = p[2 * k] + 'px';
				span.style.top = p[2 * k + 1] + 'px';
				span.style.lineHeight = t.h + 'px';
				span.style.fontSize = Math.round(t.h * 0.7) + 'px';
				layer.appendChild(span);
			}
		}
		div.appendChild(layer);
	},

	onScroll: function () {
		if (!this.o.paged) {
			var top = this.pane.scrollTop + this.pane.clientHeight / 3;
			for (var i = this.pageCount() - 1; i >= 0; i--) {
				if (this.pageDiv(i).offsetTop <= top) { this.setCurrent(i); break; }
			}
		}
		this.loadVisible();
	},

	setCurrent: function (i) {
		var old = this.pageDiv(this.page);
		if (old) old.className = old.className.replace(/ C1Current/g, '');
		this.page = i;
		var div = this.pageDiv(i);
		if (div) div.className += ' C1Current';
		var input = this.q('.C1PageInput');
		if (input) input.value = i + 1;
	},

	goToPage: function (i) {
		if (isNaN(i) || i < 0 || i >= this.pageCount()) return;
		this.setCurrent(i);
		if (!this.o.paged) this.pane.scrollTop = this.pageDiv(i).offsetTop - 10;
		this.loadVisible();
	},

	setZoom: function (value, initial) {
		this.zoomMode = /^fit/i.test(value) ? value.toLowerCase() : null;
		this.zoom = this.zoomMode ? this.zoom || 100 : parseInt(value, 10) || 100;
		if (initial) return;
		this.loaded = {};
		this.makePlaceholders();
		this.goToPage(this.page);
	},

	// "Fit Page" and "Fit Width" take the zoom at which the current page fits the pane.
	fitZoom: function () {
		if (!this.zoomMode || !this.pageCount() || !this.pane) return;
		var s = this.baseSize(this.page);
		var zw = (this.pane.clientWidth - 40) * 100 / s.w, zh = (this.pane.clientHeight - 30) * 100 / s.h;
		var z = Math.max(10, Math.floor(this.zoomMode == 'fit page' ? Math.min(zw, zh) : zw));
		if (z == this.zoom) return;
		this.zoom = z;
		this.loaded = {};
		for (var i = 0; i < this.pageCount(); i++) this.sizePage(this.pageDiv(i), i);
	},

	fillExportFormats: function (formats) {
		var select = this.q('.C1ExportFormat');
		if (!select || !formats || select.options.length == formats.length) return;
		select.innerHTML = '';
		for (var i = 0; i < formats.length; i++) select.options.add(new Option(formats[i], formats[i]));
	},

	exportDocument: function () {
		var select = this.q('.C1ExportFormat');
		if (!select || !select.value) return;
		this.setStatusText('Exporting...');
		this.request('export', { format: select.value }, function (r) {
			var res = r.result || 'error:' + r.error;
			if (/^error:/i.test(res)) { this.setStatusText(res.replace(/^error:\s*/i, '')); return; }
			this.setStatusText('Exported to ' + select.value);
			window.location.href = res;
		});
	},

	showOutline: function (outline) {
		var tool = this.q('.C1OutlineToolContainer');
		if (!tool) return;
		var label = tool.querySelector('.C1StatusLabel');
		var list = tool.querySelector('.C1TreeViewNodes');
		if (label) label.textContent = outline.error || (outline.oes && outline.oes.length ? '' : 'No outline');
		if (list && outline.oes) { list.innerHTML = ''; this.addOutlineEntries(list, outline.oes); }
	},

	addOutlineEntries: function (list, entries) {
		var self = this;
		for (var i = 0; i < entries.length; i++) {
			var e = entries[i], li = document.createElement('li');
			var toggle = document.createElement('span');
			toggle.className = 'C1TreeToggle';
			li.appendChild(toggle);
			var a = document.createElement('a');
			a.textContent = e.text;
			a.onclick = (function (p) { return function () { self.goToPage(p); }; })(e.p);
			li.appendChild(a);
			if (e.oes && e.oes.length) {
				toggle.textContent = '-';
				toggle.onclick = function () {
					var li = this.parentNode, collapsed = /C1Collapsed/.test(li.className);
					li.className = collapsed ? '' : 'C1Collapsed';
					this.textContent = collapsed ? '-' : '+';
				};
				var ul = document.createElement('ul');
				this.addOutlineEntries(ul, e.oes);
				li.appendChild(ul);
			}
			list.appendChild(li);
		}
	},

	search: function () {
		var input = this.q('.C1SearchInput');
		if (!input || !input.value) return;
		var checked = function (sel) { var c = this.q(sel); return c && c.checked ? '1' : '0'; }.bind(this);
		this.request('search', { q: input.value, cs: checked('.C1CaseSensitiveCheckbox'), re: checked('.C1UseRegexpCheckbox') }, this.showSearchResults);
	},

	showSearchResults: function (r) {
		var self = this, box = this.q('.C1SearchResultsContainer');
		if (!box) return;
		box.innerHTML = '';
		var head = document.createElement('div');
		head.className = 'C1StatusLabel';
		head.textContent = r.error || (r.count + ' matches' + (r.isGenerating ? ' so far' : ''));
		box.appendChild(head);
		var entries = r.ses || [];
		for (var i = 0; i < entries.length; i++) {
			var div = document.createElement('div');
			div.className = 'C1SearchResult';
			div.textContent = 'Page ' + (entries[i].p + 1) + ': ' + entries[i].text;
			div.onclick = (function (e) {
				return function () {
					var cur = box.querySelector('.C1SearchResult.C1Current');
					if (cur) cur.className = 'C1SearchResult';
					this.className = 'C1SearchResult C1Current';
					self.goToPage(e.p);
					self.highlight(e);
				};
			})(entries[i]);
			box.appendChild(div);
		}
	},

	// Marks a hit's text runs on its page; run positions are in pixels of the page at 100%, the
	// marks in percent of the page, so they follow the zoom.
	highlight: function (e) {
		var marks = this.content.querySelectorAll('.C1Highlight');
		for (var i = 0; i < marks.length; i++) marks[i].parentNode.removeChild(marks[i]);
		var div = this.pageDiv(e.p), runs = e.tr || [];
		if (!div) return;
		var s = this.baseSize(e.p), k = parseFloat(div.style.width) / s.w;
		for (var j = 0; j < runs.length; j++) {
			var m = document.createElement('div');
			m.className = 'C1Highlight';
			m.style.left = runs[j].x * 100 / s.w + '%';
			m.style.top = runs[j].y * 100 / s.h + '%';
			m.style.width = runs[j].w * 100 / s.w + '%';
			m.style.height = runs[j].h * 100 / s.h + '%';
			div.appendChild(m);
		}
		if (runs.length && !this.o.paged) this.pane.scrollTop = div.offsetTop + runs[0].y * k - this.pane.clientHeight / 3;
	}
};
