#!/usr/bin/env python3
"""blame.py: map the paths of build errors to the repo files that cause them.
Reads paths (absolute or repo-relative) on stdin, prints repo-relative source files.
Generated XAML code (obj/*.g.cs) maps to its .xaml, #line targets (.cshtml) to the .cs that holds
the #line, source-generator output to the files that declare the generated partial class."""
import os, re, sys, glob
top = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
def rel(p): return os.path.relpath(os.path.realpath(p), top)
cs_cache = None
def all_cs():
    global cs_cache
    if cs_cache is None:
        cs_cache = [p for p in glob.glob(os.path.join(top, '???_*/**/*.cs'), recursive=True) + glob.glob(os.path.join(top, 'src/**/*.cs'), recursive=True)]
    return cs_cache
def grep(pattern):
    r = re.compile(pattern)
    out = []
    for p in all_cs():
        try:
            if r.search(open(p, encoding='utf-8-sig', errors='replace').read()): out.append(rel(p))
        except OSError: pass
    return out
for line in sys.stdin:
    p = line.strip()
    if not p: continue
    a = p if os.path.isabs(p) else os.path.join(top, p)
    r = rel(a)
    if r.startswith('Suite/obj/') or r.startswith('obj/') or '/obj/' in r:
        src = open(a, encoding='utf-8-sig', errors='replace').read() if os.path.exists(a) else ''
        m = re.search(r'#pragma checksum "([^"]+)"', src)
        if m:
            print(rel(os.path.join(os.path.dirname(a), m.group(1)))); continue
        ns = re.search(r'namespace\s+([\w.]+)', src); cls = re.findall(r'partial\s+(?:class|record|struct)\s+(\w+)', src)
        if cls:
            hits = grep(r'partial\s+(?:class|record|struct)\s+' + re.escape(cls[0]) + r'\b')
            if ns: hits = [h for h in hits if re.search(r'namespace\s+' + re.escape(ns.group(1)) + r'\b', open(os.path.join(top, h), encoding='utf-8-sig', errors='replace').read())] or hits
            for h in hits: print(h)
            continue
        toks = os.path.basename(r)[:-len('.g.cs')].split('.') if r.endswith('.g.cs') else []
        found = []
        for i in range(len(toks) - 1, 0, -1):
            ns, c = '.'.join(toks[:i]), toks[i]
            found = [h for h in grep(r'partial\s+(?:class|record|struct)\s+' + re.escape(c) + r'\b')
                     if re.search(r'namespace\s+' + re.escape(ns) + r'\s*[;{]', open(os.path.join(top, h), encoding='utf-8-sig', errors='replace').read())]
            if found: break
        for h in found: print(h)
        if not found: print(r)
        continue
    if not (r.endswith('.cs') or r.endswith('.xaml')):
        hits = grep(r'#line\s+\d+\s+"[^"]*' + re.escape(os.path.basename(r)) + '"')
        for h in hits: print(h)
        if hits: continue
    print(r)
