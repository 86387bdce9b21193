#!/usr/bin/python3
"""Tests des deux programmes WinForms (001 Moteur RT, 002 Lancement du calcul) lancés comme un
utilisateur : exe construit, sous Xvfb avec Mono, sur des données écrites dans un dossier temporaire.
Lancer avec /usr/bin/python3 (python3-xlib) après `bash run-tests.sh` (qui construit en Release).
Dernière ligne : `N passed, N failed`."""
import os, re, subprocess, sys, tempfile, time, traceback
from Xlib import X, display, protocol, xauth

RACINE = os.path.dirname(os.path.dirname(os.path.dirname(os.path.abspath(__file__))))
RT = os.path.join(RACINE, '001_MoteurRT11/src/MoteurRT1.1/bin/Release/net48/MoteurRT.exe')
DPE = os.path.join(RACINE, '002_MoteurDPE/src/Moteur_DPE-master/MoteurDPE/bin/Release/net48/MoteurDPE.exe')

ENTREE = '''<RT_Projet>
  <Batiment Nom="A" Surface="100">
    <Besoins Chauffage="3000" Refroidissement="500" Eclairage="400" />
    <Consommations Chauffage="4000" ECS="2000" />
  </Batiment>
  <Batiment Nom="B" Surface="50">
    <Besoins Chauffage="1000" Refroidissement="0" Eclairage="100" />
    <Consommations Chauffage="2000" ECS="500" />
  </Batiment>
</RT_Projet>'''


def fermer(auth, titre, pret):
    """Attend la fenêtre `titre` et pret(), puis lui envoie WM_DELETE_WINDOW (bouton fermer)."""
    fin = time.time() + 40
    while time.time() < fin:
        time.sleep(0.5)
        if not os.path.exists(auth) or not pret():
            continue
        os.environ['XAUTHORITY'] = auth
        d = display.Display(':' + xauth.Xauthority(auth).entries[0][2].decode())
        pile = [d.screen().root]
        while pile:
            w = pile.pop()
            pile += w.query_tree().children
            if w.get_wm_name() == titre:
                time.sleep(1)
                ev = protocol.event.ClientMessage(window=w, client_type=d.intern_atom('WM_PROTOCOLS'),
                                                  data=(32, [d.intern_atom('WM_DELETE_WINDOW'), X.CurrentTime, 0, 0, 0]))
                w.send_event(ev, event_mask=X.NoEventMask)
                d.flush()
                d.close()
                return
        d.close()
    raise AssertionError('fenêtre %r introuvable' % titre)


def lancer(exe, args, dossier, titre=None, pret=lambda: True):
    auth = os.path.join(dossier, '.xauth')
    p = subprocess.Popen(['xvfb-run', '-a', '-f', auth, 'timeout', '-k', '5', '60', 'mono', exe] + args,
                         env=dict(os.environ, MONO_IOMAP='all'), stdout=subprocess.PIPE, stderr=subprocess.STDOUT)
    if titre:
        fermer(auth, titre, pret)
    p.communicate(timeout=90)
    return p.returncode


def rt(mode, option=None, entree=ENTREE):
    d = tempfile.mkdtemp()
    if entree:
        open(os.path.join(d, 'Entree.xml'), 'w').write(entree)
    code = lancer(RT, [d, str(mode), '0'] + ([option] if option else []), d)
    log = open(os.path.join(d, 'logrt.txt'), encoding='latin-1').read() if os.path.exists(os.path.join(d, 'logrt.txt')) else ''
    return code, log, d


def test_rt_mode0_bbio():
    code, log, d = rt(0)
    assert code == 0, code
    assert re.findall(r'sultat \(Residentiel-base-Tic-sur-Bbio\) : ([\d.]+) Points', log) == ['90.00', '50.00'], log
    assert os.path.exists(os.path.join(d, 'Sortie_ThBCE.xml'))


def test_rt_mode1_cep():
    code, log, d = rt(1)
    assert code == 0, code
    assert re.findall(r' : ([\d.]+) kWh/m2/An', log) == ['60.00', '50.00'], log


def test_rt_mode2_sans_ligne_de_resultat():
    code, log, d = rt(2)
    assert code == 0 and 'Lancement du calcul RT2012' in log and 'sultat (' not in log, (code, log)


def test_rt_option_S_sauvegarde():
    code, log, d = rt(0, '/S')
    assert code == 0, code
    assert '<Batiment Nom="B" Surface="50">' in open(os.path.join(d, 'EntreeM.xml'), encoding='utf-8-sig').read()
    assert not os.path.exists(os.path.join(d, 'Sortie_ThBCE.xml')) and 'Lancement' not in log, log


def test_rt_sans_entree_erreur():
    d = tempfile.mkdtemp()
    open(os.path.join(d, 'Sortie_ThBCE.xml'), 'w').write('<Sortie/>')  # sortie d'un calcul précédent
    log = os.path.join(d, 'logrt.txt')
    code = lancer(RT, [d, '0', '0'], d, 'Moteur RT', lambda: os.path.exists(log))
    assert code == 1, code
    assert 'Entree.xml' in open(log, encoding='latin-1').read()


def test_dpe_calcul():
    d = tempfile.mkdtemp()
    f = os.path.join(d, 'logement.xml')
    open(f, 'w').write('<Logement Surface="100"><Usage Nom="Chauffage" Conso_EP="15000" GES="1000"/>'
                       '<Usage Nom="ECS" Conso_EP="5000" GES="500"/></Logement>')
    assert lancer(DPE, [f], d) == 0
    sortie = open(os.path.join(d, 'Sortie_DPE.xml'), encoding='utf-8-sig').read()
    assert '<Cep_m2>200.0</Cep_m2>' in sortie and '<Etiquette>D</Etiquette>' in sortie, sortie


def test_dpe_fichier_absent():
    d = tempfile.mkdtemp()
    assert lancer(DPE, [os.path.join(d, 'absent.xml')], d, 'Lancement du calcul') == 1
    assert not os.path.exists(os.path.join(d, 'Sortie_DPE.xml'))


if __name__ == '__main__':
    ok = ko = 0
    for nom, f in [(n, f) for n, f in list(globals().items()) if n.startswith('test_')]:
        try:
            f()
            ok += 1
            print('PASS', nom)
        except Exception:
            ko += 1
            print('FAIL', nom)
            traceback.print_exc(file=sys.stdout)
    print('%d passed, %d failed' % (ok, ko))
    sys.exit(1 if ko else 0)
