// Client side of C1Calendar: selects a day, moves between months and keeps the hidden JSON
// state field (<ClientID>_data, see C1Framework.js) that C1Calendar.LoadPostData reads. The month
// grid is built with the same markup as C1CalendarRender on the server.
Type.registerNamespace("C1.Web.iPhone.C1Calendar");

C1.Web.iPhone.C1Calendar.C1Calendar = function (element) {
    C1.Web.iPhone.C1Calendar.C1Calendar.initializeBase(this, [element]);
    this._state = null;
    this._clickHandler = null;
};

C1.Web.iPhone.C1Calendar.C1Calendar.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1Calendar.C1Calendar.callBaseMethod(this, "initialize");
        this._state = C1.Web.iPhone.getClientState(this);
        this._save();
        this._clickHandler = Function.createDelegate(this, this._onClick);
        $addHandler(this.get_element(), "click", this._clickHandler);
    },

    dispose: function () {
        if (this._clickHandler) {
            $removeHandler(this.get_element(), "click", this._clickHandler);
            this._clickHandler = null;
        }
        C1.Web.iPhone.C1Calendar.C1Calendar.callBaseMethod(this, "dispose");
    },

    // Properties left out of the state field have their default value (Json skip-if-empty).
    _get: function (name, defaultValue) {
        var value = this._state[name];
        return (value === undefined || value === null) ? defaultValue : value;
    },

    get_displayDate: function () { return this._state.DisplayDate; },

    get_selectedDates: function () {
        var dates = this._get("SelectedDates", []), result = [];
        for (var i = 0; i < dates.length; i++) result.push(dates[i].Date);
        return result;
    },

    // A calendar that is not Enabled takes no user interaction.
    _onClick: function (e) {
        if (!this._get("Enabled", true)) { e.preventDefault(); return; }
        var node = e.target;
        while (node && node !== this.get_element()) {
            var css = " " + node.className + " ";
            if (css.indexOf(" NavPrev ") >= 0 || css.indexOf(" NavNext ") >= 0) {
                e.preventDefault();
                var step = this._get("NavigationStep", 1);
                this._navigate(css.indexOf(" NavPrev ") >= 0 ? -step : step);
                return;
            }
            if (node.tagName === "TD" && node.getAttribute("data-date")) {
                this._select(node);
                return;
            }
            node = node.parentNode;
        }
    },

    // Other-month, out-of-range, disabled and gap days take no state (C1Calendar.CanHaveDayState).
    _select: function (cell) {
        if (/\b(OtherMonthDay|OutOfRangeDay|DisabledDay|Gap)\b/.test(cell.className))
            return;
        var p = cell.getAttribute("data-date").split("-");
        var date = new Date(Date.UTC(+p[0], +p[1] - 1, +p[2]));
        this._state.SelectedDates = [{ Date: date }];
        this._state.LastSelDate = date;
        this._save();
        this._render();
        var args = { selectedDates: this.get_selectedDates(), date: date };
        this._raise("OnClientSelectedDatesChanged", args);
        this._raise("OnClientSelectionChanged", args);
        if (this._get("AutoPostBackOnSelect", false)) this._postBack("Select");
    },

    _navigate: function (months) {
        var d = this._state.DisplayDate;
        this._state.DisplayDate = new Date(Date.UTC(d.getUTCFullYear(), d.getUTCMonth() + months, 1));
        this._save();
        if (this._get("AutoPostBackOnNavigate", false)) this._postBack("Navigate");
        else this._render();
    },

    _raise: function (name, args) {
        var handler = this._get(name, "");
        if (handler && typeof window[handler] === "function") window[handler](this, args);
    },

    // The server reads no day template back, and the HTML of a template ("<", "&#") in a posted
    // field fails the request validation, so the posted state keeps the custom days without it.
    _save: function () {
        var state = {}, days = this._get("CustomDays", []), posted = [];
        for (var name in this._state) state[name] = this._state[name];
        for (var i = 0; i < days.length; i++) posted.push({ Date: days[i].Date, ClassName: days[i].ClassName });
        state.CustomDays = posted;
        C1.Web.iPhone.setClientState(this, state);
    },

    // C1Calendar.RaisePostBackEvent takes "Select" or "Navigate" as the event argument.
    _postBack: function (argument) {
        var uniqueId = this._get("UniqueID", this.get_id());
        if (typeof __doPostBack === "function") {
            __doPostBack(uniqueId, argument);
            return;
        }
        var form = $get(this.get_id() + "_data").form;
        this._hidden(form, "__EVENTTARGET").value = uniqueId;
        this._hidden(form, "__EVENTARGUMENT").value = argument;
        form.submit();
    },

    _hidden: function (form, name) {
        var input = form.elements[name];
        if (!input) {
            input = document.createElement("input");
            input.type = "hidden";
            input.name = name;
            form.appendChild(input);
        }
        return input;
    },

    _key: function (d) {
        var m = d.getUTCMonth() + 1, day = d.getUTCDate();
        return d.getUTCFullYear() + "-" + (m < 10 ? "0" : "") + m + "-" + (day < 10 ? "0" : "") + day;
    },

    _hasDate: function (list, key) {
        for (var i = 0; i < list.length; i++) if (this._key(list[i].Date) === key) return list[i];
        return null;
    },

    // A small subset of .NET date format strings: yyyy yy MMMM MMM MM M dddd ddd dd d 'text'.
    _formatDate: function (d, format) {
        var months = this._state.MonthNames, days = this._state.DayNames, abbr = this._state.AbbreviatedDayNames;
        var pad = function (n) { return (n < 10 ? "0" : "") + n; };
        return format.replace(/yyyy|yy|MMMM|MMM|MM|M|dddd|ddd|dd|d|'[^']*'/g, function (t) {
            switch (t) {
                case "yyyy": return "" + d.getUTCFullYear();
                case "yy": return pad(d.getUTCFullYear() % 100);
                case "MMMM": return months[d.getUTCMonth()];
                case "MMM": return months[d.getUTCMonth()].substr(0, 3);
                case "MM": return pad(d.getUTCMonth() + 1);
                case "M": return "" + (d.getUTCMonth() + 1);
                case "dddd": return days[d.getUTCDay()];
                case "ddd": return abbr[d.getUTCDay()];
                case "dd": return pad(d.getUTCDate());
                case "d": return "" + d.getUTCDate();
                default: return t.substr(1, t.length - 2);
            }
        });
    },

    // The format items are those of C1Calendar.GetVisibleTitle: {0} the month shown, {1} the
    // display date, {2} the last month, {3} the number of months.
    _title: function (pattern, month) {
        var display = this._state.DisplayDate, args = [month, display, display, 1], self = this;
        return pattern.replace(/\{(\d)(?::([^}]*))?\}/g, function (all, i, format) {
            var value = args[+i];
            return (format && value instanceof Date) ? self._formatDate(value, format) : "" + value;
        });
    },

    _esc: function (text) {
        return text.replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;").replace(/"/g, "&quot;");
    },

    // Same markup and classes as C1CalendarRender.renderContainer and C1Calendar.GetDayCss.
    _render: function () {
        var s = this._state, d = s.DisplayDate, html = [];
        var month = new Date(Date.UTC(d.getUTCFullYear(), d.getUTCMonth(), 1));
        var columns = this._get("DayColumns", 7);
        var offset = (month.getUTCDay() - s.FirstDayOfWeek + 7) % 7;
        var days = new Date(Date.UTC(d.getUTCFullYear(), d.getUTCMonth() + 1, 0)).getUTCDate();
        var rows = Math.ceil((offset + days) / columns);
        var min = this._key(s.MinDate), max = this._key(s.MaxDate), today = new Date();
        var todayKey = this._key(new Date(Date.UTC(today.getFullYear(), today.getMonth(), today.getDate())));
        var selected = this._get("SelectedDates", []), disabled = this._get("DisabledDates", []);
        var custom = this._get("CustomDays", []), zeroPad = this._get("MonthDayFormat", 0) == 1;
        var showOther = this._get("ShowOtherMonthDays", true);
        var dayAt = function (n) { return new Date(month.getTime() + (n - offset) * 86400000); };
        if (this._get("ShowCalendarTitle", true)) {
            var nav = this._get("ShowMonthNavigator", true);
            html.push('<div class="CalendarTitle">');
            if (nav) html.push('<a class="NavPrev" href="#">&lsaquo;</a>');
            html.push('<span class="TitleText">', this._esc(this._title(this._get("CalendarTitle", "{0:MMMM yyyy}"), month)), '</span>');
            if (nav) html.push('<a class="NavNext" href="#">&rsaquo;</a>');
            html.push('</div>');
        }
        html.push('<table class="MonthView" cellspacing="0" cellpadding="0">');
        if (this._get("ShowWeekDays", true)) {
            html.push('<tr>');
            for (var c = 0; c < columns; c++) {
                var wd = dayAt(c).getUTCDay();
                html.push('<th class="WeekDay', (wd == 0 || wd == 6) ? ' WeekEndDay' : '', '">', this._esc(s.AbbreviatedDayNames[wd]), '</th>');
            }
            html.push('</tr>');
        }
        for (var r = 0; r < rows; r++) {
            html.push('<tr>');
            for (var c2 = 0; c2 < columns; c2++) {
                var date = dayAt(r * columns + c2), key = this._key(date), wday = date.getUTCDay();
                var other = date.getUTCMonth() != month.getUTCMonth(), gap = other && !showOther;
                var out = key < min || key > max, off = !!this._hasDate(disabled, key);
                var css = "Day", text = "";
                if (wday == 0 || wday == 6) css += " WeekEndDay";
                if (other) css += " OtherMonthDay";
                if (out) css += " OutOfRangeDay";
                if (gap) {
                    css += " Gap";
                } else {
                    var day = (other || out || off) ? null : this._hasDate(custom, key);
                    if (off) css += " DisabledDay";
                    if (!other && !out && !off) {
                        if (key === todayKey) css += " Today";
                        if (this._hasDate(selected, key)) css += " SelectedDay";
                        if (day) css += " CustomDay" + (day.ClassName ? " " + day.ClassName : "");
                    }
                    text = (day && day.Template) ? day.Template : (zeroPad && date.getUTCDate() < 10 ? "0" : "") + date.getUTCDate();
                }
                html.push('<td class="', css, '" data-date="', key, '">', text, '</td>');
            }
            html.push('</tr>');
        }
        html.push('</table>');
        this.get_element().innerHTML = html.join("");
    }
};

C1.Web.iPhone.C1Calendar.C1Calendar.registerClass("C1.Web.iPhone.C1Calendar.C1Calendar", Sys.UI.Control);

if (typeof (Sys) !== "undefined") Sys.Application.notifyScriptLoaded();
